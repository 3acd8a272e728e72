using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel that tells how the battle ended.
/// </summary>
public class VSBattleEndUI : MonoBehaviour
{
    public Text textResult;

    public void Show(bool win)
    {
        gameObject.SetActive(true);
        textResult.text = CibaLocalization.GetScene(win ? "BattleWin" : "BattleLose");
    }
}
