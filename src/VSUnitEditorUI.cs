/*
 * Switches the editor's side panels between unit info and the part warehouse with its slot-layer
 * unit info. Awake turns on both the info and the warehouse panels so components on them can run
 * their Awake and subscribe to editor events. ShowUnitInfo and ShowPartWarehouse then keep only
 * one side visible.
 */
using UnityEngine;
using DataLife;

public class VSUnitEditorUI : MonoBehaviour
{
	public static VSUnitEditorUI instance;

	public GameObject panelMain;
	public Transform uiRoot;

	public GameObject panelUnitInfo;
	public GameObject panelPartWarehouse;
	public GameObject panelUnitInfoInSlotLayer;

	public VSUnitEditorSlotRangeShowButton buttonSlotRangeShow;

	void Awake()
	{
		instance = this;
		panelUnitInfo.SetActive(true);
		panelPartWarehouse.SetActive(true);
	}

	void Start()
	{
	}

	public void ShowUnitInfo()
	{
		panelPartWarehouse.SetActive(false);
		panelUnitInfoInSlotLayer.SetActive(false);

		panelUnitInfo.SetActive(true);
	}

	public void ShowPartWarehouse()
	{
		panelPartWarehouse.SetActive(true);
		panelUnitInfoInSlotLayer.SetActive(true);

		panelUnitInfo.SetActive(false);
	}
}
