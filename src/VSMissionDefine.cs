public class VSMissionDefine
{
    public static VSMissionData missionData = new VSMissionData();
}
