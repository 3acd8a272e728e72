using System.Xml.Serialization;

/// <summary>
/// A unit, turret, base or skill a fleet owns, at its level and star.
/// </summary>
public class VSPlayerUnitInfo
{
    [XmlAttribute]
    public string name = string.Empty;

    [XmlAttribute]
    public int level = 1;

    [XmlAttribute]
    public int star;

    /// <summary>
    /// A base's name is the unit it is built from.
    /// </summary>
    [XmlIgnore]
    public string unitName
    {
        get { return name; }
    }
}
