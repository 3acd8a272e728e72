/*
 * Shows the current mission hint on the world map. It starts with the first mission, and each
 * later check, in order, overwrites the text, icon and panel color once its mission is passed, so
 * the last passed threshold wins. Passing mission 40 hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSWorldMapMission : MonoBehaviour
{
	public Text text;
	public Image icon;
	public Image panel;

	void Start()
	{
		text.text = CibaLocalization.GetUI("Mission1");
		icon.sprite = Resources.Load<Sprite>("GUI/PartIcon/Human_MF_Mini");
		panel.color = new Color(1f, 1f, 0f);

		// For example, when IsPass is true for 3 and 5 but false for 10 and above, the last match
		// is 5, so Mission3 shows with a blue panel.
		if (VSWorldData.missionPass.IsPass(3))
		{
			text.text = CibaLocalization.GetUI("Mission2");
			icon.sprite = Resources.Load<Sprite>("GUI/PartIcon/SP_Human_WH_PLFS300");
			panel.color = new Color(1f, 0.5f, 0f);
		}
		if (VSWorldData.missionPass.IsPass(5))
		{
			text.text = CibaLocalization.GetUI("Mission3");
			icon.sprite = Resources.Load<Sprite>("GUI/SkillIcon/BaseShootGuard");
			panel.color = new Color(0f, 0f, 1f);
		}
		if (VSWorldData.missionPass.IsPass(10))
		{
			text.text = CibaLocalization.GetUI("Mission4");
			icon.sprite = Resources.Load<Sprite>("GUI/UnitIcon/Human_TurretAOE");
			panel.color = new Color(0f, 1f, 1f);
		}
		if (VSWorldData.missionPass.IsPass(15))
		{
			text.text = CibaLocalization.GetUI("Mission5");
			icon.sprite = Resources.Load<Sprite>("GUI/UnitIcon/Human_Boss4");
			panel.color = new Color(0f, 1f, 1f);
		}
		if (VSWorldData.missionPass.IsPass(20))
		{
			text.text = CibaLocalization.GetUI("Mission6");
			icon.sprite = Resources.Load<Sprite>("GUI/UnitIcon/Human_SmallTank");
			panel.color = new Color(0f, 1f, 1f);
		}
		if (VSWorldData.missionPass.IsPass(27))
		{
			text.text = CibaLocalization.GetUI("Mission7");
			icon.sprite = Resources.Load<Sprite>("GUI/UnitIcon/Human_Factory");
			panel.color = new Color(0f, 1f, 1f);
		}
		if (VSWorldData.missionPass.IsPass(30))
		{
			text.text = CibaLocalization.GetUI("Mission8");
			icon.sprite = Resources.Load<Sprite>("GUI/PartIcon/Human_WH_RLHS");
			panel.color = new Color(0.5f, 0f, 1f);
		}
		if (VSWorldData.missionPass.IsPass(33))
		{
			text.text = CibaLocalization.GetUI("Mission9");
			icon.sprite = Resources.Load<Sprite>("GUI/PartIcon/SP_Human_WH_MLSP300");
			panel.color = new Color(1f, 0.5f, 0f);
		}

		// The panel deactivates itself, so whatever the checks above set is no longer visible.
		if(VSWorldData.missionPass.IsPass(40))
		{
			gameObject.SetActive(false);
		}
	}
}
