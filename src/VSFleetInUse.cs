using System.Xml.Serialization;

/// <summary>
/// What a fleet takes into battle: a unit in each slot, a turret and a skill. The player's is saved
/// as "VSFleetInUse"; a new player takes the default fleet's units, turret and skill.
/// </summary>
[XmlRoot("VSFleetInUse")]
public class VSFleetInUse
{
    public const string filename = "VSFleetInUse";

    [XmlElement("Unit")]
    public string[] unitInUse = new string[0];

    [XmlElement("Turret")]
    public string turretInUse = string.Empty;

    [XmlElement("Skill")]
    public string skillInUse = string.Empty;

    public static VSFleetInUse Load()
    {
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            return CibaXmlSerialize.LoadFromSavePath<VSFleetInUse>(filename);
        }
        return new VSFleetInUse { unitInUse = (string[])VSPlayerFleet.defaultUnits.Clone(), turretInUse = VSPlayerFleet.defaultTurret, skillInUse = VSPlayerFleet.defaultSkill };
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }
}
