using System.Xml.Serialization;

/// <summary>
/// What a fleet takes into battle: a unit in each slot and a turret. The player's is saved
/// as "VSFleetInUse"; a new player takes the default fleet's units and turret.
/// </summary>
[XmlRoot("VSFleetInUse")]
public class VSFleetInUse
{
    public const string filename = "VSFleetInUse";

    [XmlElement("Unit")]
    public string[] unitInUse = new string[0];

    [XmlElement("Turret")]
    public string turretInUse = string.Empty;

    public static VSFleetInUse Load()
    {
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            return CibaXmlSerialize.LoadFromSavePath<VSFleetInUse>(filename);
        }
        return new VSFleetInUse { unitInUse = (string[])VSPlayerFleet.defaultUnits.Clone(), turretInUse = VSPlayerFleet.defaultTurret };
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }
}
