using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Part definitions by name, from Data/Define/Part: the attribute nodes a part loads its stats
/// from. Only what the battle's files call.
/// </summary>
public class PartDefine
{
    static Dictionary<string, XmlDocument> _docs;

    static XmlElement _Get(string name, string node)
    {
        if (_docs == null)
        {
            _docs = CibaXmlLoad.LoadAllFromAsset("Data/Define/Part");
        }
        XmlDocument doc;
        return _docs.TryGetValue(name, out doc) ? (XmlElement)doc.SelectSingleNode("/Part/" + node) : null;
    }

    public static XmlElement GetBaseAttrInfo(string name)
    {
        return _Get(name, "BaseAttr");
    }

    public static XmlElement GetLevelUpAdd(string name)
    {
        return _Get(name, "LevelUpAdd");
    }

    public static XmlElement GetStarUpAdd(string name)
    {
        return _Get(name, "StarUpAdd");
    }
}
