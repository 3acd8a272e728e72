using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission's briefing: its number, the enemy's level and star and the units it brings.
/// </summary>
public class VSMsgBoxBattleInfo : MonoBehaviour
{
    public Text textTitle;
    public Text textInfo;
    public Text textUnits;

    public void Init(int missionId)
    {
        VSMissionData.Mission mission = VSMissionDefine.missionData.Get(missionId);
        textTitle.text = CibaLocalization.FormatUI("MissionTitle", missionId);
        textInfo.text = CibaLocalization.FormatUI("MissionEnemy", mission.level, mission.star);
        string units = string.Empty;
        foreach (string unit in mission.units)
        {
            units += (units == string.Empty ? string.Empty : ", ") + CibaLocalization.GetCore("Unit", unit);
        }
        textUnits.text = units;
    }
}
