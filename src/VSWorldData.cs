/// <summary>
/// The player's saved data, one save file a part under the save path. Load runs once on the
/// startup path, after old saves are converted; each part saves itself when it changes.
/// </summary>
public class VSWorldData
{
    public static VSMissionPassData missionPass;
    public static DataAccount account;
    public static DataInfo info;
    public static DataShopList shopList;
    public static VSResearch reserach;
    public static VSPlayerFleet fleet;
    public static VSFleetInUse fleetInUse;
    public static VSTechData tech = new VSTechData();
    public static VSDialogPlayData dialogPlay;
    public static VSDriverData driver;
    public static VSEndlessData endless;
    public static VSCustomUnitData customUnit;
    public static PartWarehouseData partWarehouse;
    public static PartFragmentData partFragment;
    public static PartProductData partProduct;

    /// <summary>
    /// The player's side; the older screens' names for its fleet and its account follow.
    /// </summary>
    public static PlayerData player
    {
        get { return PlayerData.player[0]; }
    }

    public static VSPlayerFleet playerFleet
    {
        get { return fleet; }
    }

    public static DataAccount playerInfo
    {
        get { return account; }
    }

    public static void Load()
    {
        missionPass = _Load<VSMissionPassData>(VSMissionPassData.filename);
        account = _Load<DataAccount>(DataAccount.filename);
        info = _Load<DataInfo>(DataInfo.filename);
        shopList = _Load<DataShopList>(DataShopList.filename);
        reserach = VSResearch.Load();
        fleet = VSPlayerFleet.Load();
        fleetInUse = VSFleetInUse.Load();
        reserach.ConditionCheck();
        tech = VSTechData.Load();
        dialogPlay = _Load<VSDialogPlayData>(VSDialogPlayData.filename);
        driver = _Load<VSDriverData>(VSDriverData.filename);
        endless = _Load<VSEndlessData>(VSEndlessData.filename);
        customUnit = VSCustomUnitData.Load();
        partWarehouse = PartWarehouseData.Load();
        partWarehouse.Check();
        partWarehouse.CalcMemoryData();
        partFragment = PartFragmentData.Load();
        partProduct = PartProductData.Load();
        PlayerData.player[0] = new PlayerData { playerId = 0, faction = 1, fleet = fleet, fleetInUse = fleetInUse, customUnit = customUnit };
    }

    public static void SaveAll()
    {
        missionPass.Save();
        account.Save();
        info.Save();
        shopList.Save();
        reserach.Save();
        fleet.Save();
        fleetInUse.Save();
        tech.Save();
        dialogPlay.Save();
        driver.Save();
        endless.Save();
        partWarehouse.Save();
        partFragment.Save();
        partProduct.Save();
    }

    /// <summary>
    /// Brings on what runs by network time: the fuel's recovery, the sale of parts over the
    /// warehouse's capacity and the production of parts.
    /// </summary>
    public static void TimeRefresh()
    {
        info.RefreshFuel();
        partWarehouse.Refresh();
        partProduct.Refresh();
    }

    static T _Load<T>(string filename) where T : new()
    {
        return CibaXmlFile.ExistsInSavePath(filename) ? CibaXmlSerialize.LoadFromSavePath<T>(filename) : new T();
    }
}
