/// <summary>
/// The player's saved data, one save file a part under the save path. Load runs once on the
/// startup path, after old saves are converted; each part saves itself when it changes.
/// </summary>
public class VSWorldData
{
    public static VSPlayerFleet fleet;
    public static VSFleetInUse fleetInUse;
    public static VSTechData tech = new VSTechData();

    public static void Load()
    {
        fleet = VSPlayerFleet.Load();
        fleetInUse = VSFleetInUse.Load();
        PlayerData.player[0] = new PlayerData { playerId = 0, faction = 1, fleet = fleet, fleetInUse = fleetInUse };
    }

    public static void SaveAll()
    {
        fleet.Save();
        fleetInUse.Save();
    }
}
