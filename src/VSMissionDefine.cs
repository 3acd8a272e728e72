public class VSMissionDefine
{
    public static VSMissionData missionData = new VSMissionData();

    public static void Init()
    {
        missionData.Load();
    }

    /// <summary>
    /// Sets the missions up for the difficulty chosen in VSSetting; the enemy commander reads hard
    /// mode itself, so the missions are read as they are.
    /// </summary>
    public static void SetDiffcult()
    {
        missionData.Load();
    }
}
