/*
 * Levels up the current unit's root part by one through a CibaButton. OnCheck decides whether the
 * button is usable and sets the error text. OnError shows that text in a popup, and OnClick pays
 * and levels. The button state is refreshed on Start and on each enable once a unit id above 0 is
 * current.
 */
using UnityEngine;
using DataLife;
using UnityEngine.UI;
using DG.Tweening;

public class VSUnitEditorUnitMainLevelUpButton : MonoBehaviour
{
	void Awake()
	{
		GetComponent<CibaButton>().AddListener(OnClick, OnCheck, OnError);
	}

	void OnEnable()
	{
		if(VSUnitEditorUIEvent.curUnitId > 0)
		{
			GetComponent<CibaButton>().UpdateState();
		}
	}

	void Start()
	{
		if(VSUnitEditorUIEvent.curUnitId > 0)
		{
			GetComponent<CibaButton>().UpdateState();
		}
	}

	void OnClick(CibaButton button)
	{
		CustomUnit unit = CustomUnitModelList.Get(VSUnitEditorUIEvent.curUnitId);
		Part rootPart = unit.rootPart;
		PartData partData = VSWorldData.partWarehouse.Get(rootPart.id);

		int payLevel = VSConst.GetPartLevelUpCost(partData);

		// The level cap of 30 is checked again here, after the cost is read.
		if(partData.level >= 30)
			return;
		// Level, stats and the saved warehouse entry change only when the money cost succeeds;
		// UnitRecalc is raised either way so listeners redraw.
		if(VSWorldData.account.Cost(AccountType.Money, payLevel, true))
		{
			rootPart.LevelUp(1);
			if(rootPart.unit != null)
			{
				rootPart.unit.Recalc();
			}

			// The level is copied from the live part back into its data before saving.
			partData.level = rootPart.level;
			VSWorldData.partWarehouse.Save(partData);
		}

		VSUnitEditorUIEvent.UnitRecalc();
	}

	bool OnCheck(CibaButton button)
	{
		CustomUnit unit = CustomUnitModelList.Get(VSUnitEditorUIEvent.curUnitId);
		Part rootPart = unit.rootPart;
		PartData partData = VSWorldData.partWarehouse.Get(rootPart.id);

		if(partData.level >= 30)
		{
			button.errorMsg = CibaLocalization.GetScene("MaxLevelLimit");
			return false;
		}

		//ensure level is not highter than main
		if(rootPart.unit != null)
		{
			Part main = rootPart.unit.rootPart;
			if (rootPart == main)
			{
				if(rootPart.level >= VSWorldData.fleet.baseInfo.level)
				{
					button.errorMsg = CibaLocalization.GetScene("BaseLevelLimit");
					return false;
				}
			}
			else
			{
				if(partData.level >= main.level)
				{
					button.errorMsg = CibaLocalization.GetScene("MainFrameLevelLimit");
					return false;
				}
			}
		}

		int payLevel = VSConst.GetPartLevelUpCost(partData);

		// Money is only compared here; payment happens in OnClick.
		if(VSWorldData.account.money < payLevel)
		{
			button.errorMsg = CibaLocalization.GetScene("NoEnoughMoney");
			return false;
		}

		return true;
	}

	void OnError(CibaButton button)
	{
		// Only a non-empty message opens a popup, placed relative to this button.
		if(button.errorMsg != null && button.errorMsg != string.Empty)
		{
			Vector2 p = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0, 1), 0);
			CibaPopupTextWindow.ShowMsg(button.errorMsg, p);
		}
	}
}
