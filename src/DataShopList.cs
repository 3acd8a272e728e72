using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The saved stock of every shop, one DataShopRecord a shop, in the save file VSShopList.
/// </summary>
[XmlRoot("ShopList")]
public class DataShopList
{
    public const string filename = "VSShopList";

    [XmlElement("Shop")]
    public List<DataShopRecord> records = new List<DataShopRecord>();

    /// <summary>
    /// The shop's record, made empty the first time the shop is asked for.
    /// </summary>
    public DataShopRecord Get(string name)
    {
        DataShopRecord record = records.Find((DataShopRecord r) => { return r.name == name; });
        if (record == null)
        {
            record = new DataShopRecord();
            record.name = name;
            records.Add(record);
        }
        return record;
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }
}
