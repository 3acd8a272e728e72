/*
 * Holds the fleet screen's panels and switches among them by category. Base shows the base info
 * panel, Unit shows the unit list, and any other category shows the general item list; the other
 * two panels are hidden each time. Awake activates all three panels, and VS2FleetMain hooks
 * OnItemTypeChange to the category event.
 */
using UnityEngine;

public class VS2FleetUI : MonoBehaviour
{
    public static VS2FleetUI instance;
    public Transform uiRoot;
    public GameObject panelFleetMain;
    public GameObject panelItemView;
    public GameObject panelItemUnitView;
    public GameObject panelBaseInfo;
    public GameObject panelButtonView;
    public GameObject panelButtonPlay;

    void Awake()
    {
        instance = this;
        // Activating all three lets components on them that start inactive run their Awake now.
        panelBaseInfo.SetActive(true);
        panelItemView.SetActive(true);
        panelItemUnitView.SetActive(true);
    }

    public void OnItemTypeChange(GenericType type)
    {
        if (type == GenericType.Base)
        {
            panelBaseInfo.SetActive(true);
            panelItemView.SetActive(false);
            panelItemUnitView.SetActive(false);
        }
        else if (type == GenericType.Unit)
        {
            panelBaseInfo.SetActive(false);
            panelItemView.SetActive(false);
            panelItemUnitView.SetActive(true);
        }
        else
        {
            panelBaseInfo.SetActive(false);
            panelItemView.SetActive(true);
            panelItemUnitView.SetActive(false);
        }
    }
}
