/*
 * Hides the attached UI Text tip when the given source is already in use by the player fleet, and
 * shows it otherwise.
 */
using UnityEngine;

public class VSFleetItemDragTips : MonoBehaviour
{
    private UnityEngine.UI.Text text;
    private void Awake()
    {
        text = GetComponent<UnityEngine.UI.Text>();
    }

    public void MC_Show(VSGenericSource source)
    {
        text.enabled = !source.IsInUsePlayerFleet();
    }

}
