using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The research bonuses by type, from Data/Define/VSTech (Tech elements with type, value and
/// value2). Only what the battle's files call; the research work adds the rest.
/// </summary>
public class VSTechDefine
{
    static Dictionary<VSTechType, VSTech> _dict;

    public static VSTech Get(VSTechType type)
    {
        if (_dict == null)
        {
            _dict = new Dictionary<VSTechType, VSTech>();
            foreach (XmlDocument doc in CibaXmlLoad.LoadAllFromAsset("Data/Define/VSTech").Values)
            {
                foreach (XmlElement e in doc.SelectNodes("//Tech"))
                {
                    VSTech tech = new VSTech();
                    tech.type = CibaXmlUtils.ReadAttrEnum<VSTechType>(e, "type", VSTechType.LightAttackAdd);
                    tech.value = CibaXmlUtils.ReadAttrFloat(e, "value", 0);
                    tech.value2 = CibaXmlUtils.ReadAttrFloat(e, "value2", 0);
                    _dict[tech.type] = tech;
                }
            }
        }
        VSTech result;
        return _dict.TryGetValue(type, out result) ? result : null;
    }
}
