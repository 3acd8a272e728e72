using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// What a fleet owns: its base, units, turrets and base skills, each at its level. The player's is
/// saved as "VSFleet"; a new player starts with the default fleet and a few more items to choose
/// from.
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

    [XmlElement("Skill")]
    public List<VSPlayerUnitInfo> skills = new List<VSPlayerUnitInfo>();

    public static readonly string[] defaultUnits = { "Light1", "Middle1", "Missile1", "Heavy1", "Heavy2" };
    public const string defaultTurret = "Turret";
    public const string defaultSkill = "BaseShootGuard";

    /// <summary>
    /// Owned by a new player beside what it takes into battle.
    /// </summary>
    static readonly string[] _spareUnits = { "Light2" };
    static readonly string[] _spareSkills = { "BaseAttackDown" };

    public static VSPlayerFleet Load()
    {
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            return CibaXmlSerialize.LoadFromSavePath<VSPlayerFleet>(filename);
        }
        VSPlayerFleet fleet = new VSPlayerFleet();
        foreach (string name in defaultUnits)
        {
            fleet.UnlockUnit(name);
        }
        foreach (string name in _spareUnits)
        {
            fleet.UnlockUnit(name);
        }
        fleet.UnlockTurret(defaultTurret);
        fleet.UnlockSkill(defaultSkill);
        foreach (string name in _spareSkills)
        {
            fleet.UnlockSkill(name);
        }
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

    public VSPlayerUnitInfo GetSkillInfo(string name)
    {
        return skills.Find(u => u.name == name);
    }

    public bool HasUnit(string name)
    {
        return GetUnitInfo(name) != null;
    }

    public bool HasTurret(string name)
    {
        return GetTurretInfo(name) != null;
    }

    public bool HasSkill(string name)
    {
        return GetSkillInfo(name) != null;
    }

    /// <summary>
    /// Adds the item at level 1; one already owned is kept as it is.
    /// </summary>
    public void UnlockUnit(string name)
    {
        if (!HasUnit(name))
        {
            units.Add(new VSPlayerUnitInfo { name = name });
        }
    }

    public void UnlockTurret(string name)
    {
        if (!HasTurret(name))
        {
            turrets.Add(new VSPlayerUnitInfo { name = name });
        }
    }

    public void UnlockSkill(string name)
    {
        if (!HasSkill(name))
        {
            skills.Add(new VSPlayerUnitInfo { name = name });
        }
    }
}
