using System;
using System.Xml.Serialization;

/// <summary>
/// What a fleet takes into battle: a unit in each slot, a turret, a base skill and a custom unit in
/// each custom slot (id 0 for none). The player's is saved as "VSFleetInUse"; a new player takes
/// the default fleet's units, turret and skill.
/// </summary>
[XmlRoot("VSFleetInUse")]
public class VSFleetInUse
{
    public const string filename = "VSFleetInUse";

    public const int customUnitSlots = 2;

    [XmlElement("Unit")]
    public string[] unitInUse = new string[0];

    [XmlElement("Turret")]
    public string turretInUse = string.Empty;

    [XmlElement("Skill")]
    public string skillInUse = string.Empty;

    [XmlElement("CustomUnit")]
    public int[] customUnitInUse = new int[0];

    public static VSFleetInUse Load()
    {
        VSFleetInUse inUse = CibaXmlFile.ExistsInSavePath(filename)
            ? CibaXmlSerialize.LoadFromSavePath<VSFleetInUse>(filename)
            : new VSFleetInUse { unitInUse = (string[])VSPlayerFleet.defaultUnits.Clone(), turretInUse = VSPlayerFleet.defaultTurret, skillInUse = VSPlayerFleet.defaultSkill };
        if (inUse.customUnitInUse == null || inUse.customUnitInUse.Length < customUnitSlots)
        {
            Array.Resize(ref inUse.customUnitInUse, customUnitSlots);
        }
        return inUse;
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }

    public void SetUnitInUse(string name, int slotId)
    {
        unitInUse[slotId] = name;
    }

    public void SetTurretInUse(string name)
    {
        turretInUse = name;
    }

    public void SetSkillInUse(string name)
    {
        skillInUse = name;
    }

    public void SetCustomUnitInUse(int id, int slotId)
    {
        customUnitInUse[slotId] = id;
    }

    public bool IsUnitInUse(string name)
    {
        return Array.IndexOf(unitInUse, name) >= 0;
    }

    public bool IsTurretInUse(string name)
    {
        return turretInUse == name;
    }

    public bool IsSkillInUse(string name)
    {
        return skillInUse == name;
    }

    public bool IsCustomUnitInUse(int id)
    {
        return Array.IndexOf(customUnitInUse, id) >= 0;
    }
}
