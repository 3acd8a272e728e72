public class VSMissionDefine
{
    public static VSMissionData missionData = new VSMissionData();

    /// <summary>
    /// Whether the missions are fought on hard, as the setting chose when a screen opened.
    /// </summary>
    public static bool isHard;

    public static void SetDiffcult()
    {
        isHard = VSSetting.isHard;
    }

    public static void Init()
    {
        missionData.Load();
    }
}
