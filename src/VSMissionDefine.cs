public class VSMissionDefine
{
    public static VSMissionData missionData = new VSMissionData();

    public static void Init()
    {
        missionData.Load();
    }
}
