using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Part definitions by name, one file each in Data/Define/Part: the Part node carries the part's
/// type, sub, power cost, icon and drop weight, and holds the attribute nodes its stats load from
/// and the Drop node its random traits and skills come from.
/// </summary>
public class PartDefine
{
    static Dictionary<string, XmlDocument> _docs;
    static Dictionary<PartFragmentType, CibaWeightEvent<string>> _weFragmentRandom;

    static Dictionary<string, XmlDocument> docs
    {
        get
        {
            if (_docs == null)
            {
                _docs = CibaXmlLoad.LoadAllFromAsset("Data/Define/Part");
            }
            return _docs;
        }
    }

    /// <summary>
    /// Part names by fragment type, weighted by each part's weight; main frames and parts of
    /// weight 0 are never drawn.
    /// </summary>
    public static Dictionary<PartFragmentType, CibaWeightEvent<string>> weFragmentRandom
    {
        get
        {
            if (_weFragmentRandom == null)
            {
                _weFragmentRandom = new Dictionary<PartFragmentType, CibaWeightEvent<string>>();
                foreach (var one in docs)
                {
                    XmlElement node = one.Value.DocumentElement;
                    float weight = CibaXmlUtils.ReadAttrFloat(node, "weight", 1f);
                    PartFragmentType ft = PartFragmentTypeHelper.SubToFragmentType(GetSub(one.Key));
                    if (weight <= 0f || ft >= PartFragmentType.__Count)
                        continue;
                    CibaWeightEvent<string> we;
                    if (!_weFragmentRandom.TryGetValue(ft, out we))
                    {
                        we = new CibaWeightEvent<string>();
                        _weFragmentRandom.Add(ft, we);
                    }
                    we.AddEvent(one.Key, weight);
                }
            }
            return _weFragmentRandom;
        }
    }

    static XmlElement _Get(string name, string node)
    {
        XmlElement part = GetPartNode(name);
        return part == null ? null : (XmlElement)part.SelectSingleNode(node);
    }

    public static bool Exists(string name)
    {
        return name != null && docs.ContainsKey(name);
    }

    public static XmlElement GetPartNode(string name)
    {
        XmlDocument doc;
        return name != null && docs.TryGetValue(name, out doc) ? doc.DocumentElement : null;
    }

    public static PartSub GetSub(string name)
    {
        return CibaXmlUtils.ReadAttrEnum<PartSub>(GetPartNode(name), "sub", PartSub._Error);
    }

    public static PartType GetType(string name)
    {
        return CibaXmlUtils.ReadAttrEnum<PartType>(GetPartNode(name), "type", PartType.MainFrame);
    }

    /// <summary>
    /// The icon's Resources path, or empty when the part names none.
    /// </summary>
    public static string GetIcon(string name)
    {
        return CibaXmlUtils.ReadAttrStr(GetPartNode(name), "icon", string.Empty);
    }

    public static int GetPowerCost(string name)
    {
        return CibaXmlUtils.ReadAttrInt(GetPartNode(name), "powerCost", 0);
    }

    public static XmlElement GetDropNode(string name)
    {
        return _Get(name, "Drop");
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
