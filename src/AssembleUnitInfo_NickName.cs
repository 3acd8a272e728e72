using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a custom unit's nick name in the unit info panel.
/// </summary>
public class AssembleUnitInfo_NickName : MonoBehaviour
{
    public void MC_Show(AssembleUnit unit)
    {
        GetComponent<Text>().text = (unit as CustomUnit).nickName;
    }
}
