using System.Xml.Serialization;

/// <summary>
/// The sales channel's settings, Data/Define/ChlCfg: &lt;IAP name="class" .../&gt; names the
/// purchase channel's class, and its other attributes are that channel's parameters.
/// </summary>
[XmlRoot("ChlCfg")]
public class CibaChlCfg
{
    [XmlElement("IAP")]
    public Param iapParams;

    public static CibaChlCfg Load()
    {
        return CibaXmlSerialize.LoadFromAsset<CibaChlCfg>("Data/Define/ChlCfg");
    }
}
