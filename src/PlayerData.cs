using System.Collections.Generic;

/// <summary>
/// A side of a battle: its id, faction and fleet. player[0] is the player, from the save;
/// player[1] is the enemy of the mission being fought.
/// </summary>
public class PlayerData
{
    public static PlayerData[] player = new PlayerData[2];

    public int playerId;
    public int faction;
    public VSPlayerFleet fleet;
    public VSFleetInUse fleetInUse;
    public VSCustomUnitData customUnit;

    /// <summary>
    /// Works out again the traits its research gives its side in battle, in GlobalBattle.chars.
    /// </summary>
    public void CalcGlobal()
    {
        GlobalChars chars = GlobalBattle.chars[playerId];
        chars.Clear();
        foreach (KeyValuePair<VSTechType, int> one in VSWorldData.tech.levels)
        {
            VSTech tech = VSTechDefine.Get(one.Key);
            if (tech != null)
            {
                VSTechFunc.RunTechCharFunc(tech, one.Value, chars);
            }
        }
    }

    /// <summary>
    /// The units in use, in slot order, at the levels the fleet owns them.
    /// </summary>
    public List<VSPlayerUnitInfo> GetUnitInfosInUse()
    {
        List<VSPlayerUnitInfo> infos = new List<VSPlayerUnitInfo>();
        foreach (string name in fleetInUse.unitInUse)
        {
            VSPlayerUnitInfo info = fleet.GetUnitInfo(name);
            if (info != null)
            {
                infos.Add(info);
            }
        }
        return infos;
    }
}
