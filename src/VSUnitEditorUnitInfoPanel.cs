/*
 * Keeps the AssembleUnitInfo_MainPanel on this object showing the current unit. It redraws on
 * every unit change and recalculation, and again each time the panel is enabled once a unit id
 * above 0 is current.
 */
using UnityEngine;
using DataLife;

public class VSUnitEditorUnitInfoPanel : MonoBehaviour
{
	void Awake()
	{
		VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
		VSUnitEditorUIEvent.onUnitRecalc += OnUnitRecalc;
	}

	void OnEnable()
	{
		if(VSUnitEditorUIEvent.curUnitId > 0)
		{
			CustomUnit unit = CustomUnitModelList.Get(VSUnitEditorUIEvent.curUnitId);
			GetComponent<AssembleUnitInfo_MainPanel>().Show(unit);
		}
	}

	void OnUnitChange(int unitId)
	{
		CustomUnit unit = CustomUnitModelList.Get(unitId);
		GetComponent<AssembleUnitInfo_MainPanel>().Show(unit);
	}

	void OnUnitRecalc(int unitId)
	{
		CustomUnit unit = CustomUnitModelList.Get(unitId);
		GetComponent<AssembleUnitInfo_MainPanel>().Show(unit);
	}
}
