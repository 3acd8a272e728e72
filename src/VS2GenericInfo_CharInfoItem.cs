/*
 * One stat row of a unit info panel, where the row's own GameObject name picks the stat it shows:
 * HP, MoveSpeed, ShieldHP, Attack or FireDistance. Show writes the value into the child "Value"
 * Text and keeps a longer explanation in info. A pointer press pops that explanation up at the
 * press position. Rows whose stat does not apply to the unit hide themselves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VS2GenericInfo_CharInfoItem : MonoBehaviour, IPointerDownHandler
{
	private Text textValue;
	private GameObject icon;
	/// <summary>
	/// Stays empty until Show fills it, so a press before any Show pops up an empty message.
	/// </summary>
	private string info = string.Empty;
	public float barLength = 200f;
	void Awake()
	{
		textValue = transform.Find("Value").GetComponent<Text>();
		icon = transform.Find("Icon").gameObject;
	}
	public void EnableItem()
	{
		gameObject.SetActive(true);
	}
	public void DisableItem()
	{
		gameObject.SetActive(false);
	}
    public void Show(Unit unit, bool isHighHp = false, Unit unitBasic = null)
	{
		// Enabling first means a row hidden by an earlier Show reappears unless its case below
		// hides it again.
		EnableItem();
		PartInfoText partInfoText = new PartInfoText();
        Weapon component = unit.GetComponent<Weapon>();
		string name = base.name;
		// A row with any other name stays visible, with its text and info unchanged.
		switch (name)
		{
		case "HP":
			textValue.text = unit.hp.ToString();
			unit.mainInfo.ToInfoText(partInfoText);
			info = partInfoText.ToString();
			break;
		case "MoveSpeed":
			// A move speed of 1 or below hides the row.
			if (unit.engine.moveSpeed <= 1f)
			{
				DisableItem();
			}
			else
			{
				textValue.text = unit.engine.moveSpeed.ToString();
				unit.engine.ToInfoText(partInfoText);
				info = partInfoText.ToString();
			}
			break;
		case "ShieldHP":
			if (unit.shield == null || unit.shield.hp == 0 || unit.name.Contains("Turret"))
			{
				DisableItem();
			}
			else
			{
				textValue.text = unit.shield.hp.ToString();
				unit.shieldInfo.ToInfoText(partInfoText);
				info = partInfoText.ToString();
			}
			break;
		case "Attack":
			if (component == null || component.attackInfo.attack == 0)
			{
				DisableItem();
			}
			else
			{
				textValue.text = component.dps.ToString("f0");
				component.attackInfo.ToInfoText(component, partInfoText, false);
				info = partInfoText.ToString();
			}
			break;
		case "FireDistance":
			if (component == null || component.attackInfo.attack == 0)
			{
				DisableItem();
			}
			else
			{
				textValue.text = component.attackInfo.fireDistance.ToString("f0");
				info = component.attackInfo.ToFireDistanceText();
			}
			break;
		}
	}
	public void OnPointerDown(PointerEventData data)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
		RectTransform rectTransform = base.GetComponent<RectTransform>();
		CibaPopupTextWindow.ShowMsg(info, data.position);
	}
}
