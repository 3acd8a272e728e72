using System.Xml.Serialization;

/// <summary>
/// One shop's saved stock: how many times it was bought, and the fields its refresh rule keeps.
/// </summary>
public class DataShopRecord
{
    [XmlAttribute]
    public string name = string.Empty;

    [XmlAttribute]
    public int boughtCount;

    [XmlElement("DataFields")]
    public DataFields dataFields = new DataFields();
}
