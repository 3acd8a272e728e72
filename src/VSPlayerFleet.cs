using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// What a fleet owns: its base, units and turrets, each at its level. The player's is
/// saved as "VSFleet"; a new player starts with the default fleet.
/// </summary>
[XmlRoot("VSFleet")]
public class VSPlayerFleet
{
    public const string filename = "VSFleet";

    [XmlElement("Base")]
    public VSPlayerUnitInfo baseInfo = new VSPlayerUnitInfo { name = "Base" };

    [XmlElement("Unit")]
    public List<VSPlayerUnitInfo> units = new List<VSPlayerUnitInfo>();

    [XmlElement("Turret")]
    public List<VSPlayerUnitInfo> turrets = new List<VSPlayerUnitInfo>();

    public static readonly string[] defaultUnits = { "Light1", "Middle1", "Missile1", "Heavy1", "Heavy2" };
    public const string defaultTurret = "Turret";
    public const string defaultSkill = "EngineTearer";

    public static VSPlayerFleet Load()
    {
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            return CibaXmlSerialize.LoadFromSavePath<VSPlayerFleet>(filename);
        }
        VSPlayerFleet fleet = new VSPlayerFleet();
        foreach (string name in defaultUnits)
        {
            fleet.units.Add(new VSPlayerUnitInfo { name = name });
        }
        fleet.turrets.Add(new VSPlayerUnitInfo { name = defaultTurret });
        return fleet;
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }

    public VSPlayerUnitInfo GetUnitInfo(string name)
    {
        return units.Find(u => u.name == name);
    }

    public VSPlayerUnitInfo GetTurretInfo(string name)
    {
        return turrets.Find(u => u.name == name);
    }
}
