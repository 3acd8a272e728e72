using System.Xml;

/// <summary>
/// Attribute readers that give a default for a missing attribute.
/// </summary>
public class CibaXmlUtils
{
    public static string ReadAttrStr(XmlElement element, string name)
    {
        return element.GetAttribute(name);
    }

    public static int ReadAttrInt(XmlElement element, string name)
    {
        int value;
        return int.TryParse(element.GetAttribute(name), out value) ? value : 0;
    }
}
