/// <summary>
/// The player's saved data, one save file a part under the save path. Load runs once on the
/// startup path, after old saves are converted; each part saves itself when it changes.
/// </summary>
public class VSWorldData
{
    public static VSMissionPassData missionPass;

    public static void Load()
    {
        missionPass = VSMissionPassData.Load();
    }

    public static void SaveAll()
    {
        missionPass.Save();
    }
}
