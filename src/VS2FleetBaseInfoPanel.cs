/*
 * Shows the base's info in the shared info panel whenever the fleet UI switches to the Base item
 * type, with one level-up button whose post-click hook refreshes the base slot's display.
 */
using UnityEngine;

public class VS2FleetBaseInfoPanel : MonoBehaviour
{
    public VS2FleetInUseSlot slotBase;
    public VS2GenericOperButtonInfo[] buttonInfo;

    void Awake()
    {
        VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;

        buttonInfo = new VS2GenericOperButtonInfo[]
        {
            new VS2GenericOperButtonInfoLevelUp(OperButton_OnClickLevelUp_Post),
        };
    }

    public void OnItemTypeChange(GenericType type)
    {
        if (type == GenericType.Base)
        {
            GetComponent<VS2GenericInfoMainPanel>().Show(VS2GenericSourceList.GetBase(), buttonInfo);
        }
    }

    void OperButton_OnClickLevelUp_Post(VS2GenericOperButton button)
    {
        slotBase.Refresh();
    }
}
