/*
 * Lazily builds, on the first Get or GetAll, one bonus per research type from the Tech elements of
 * every document loaded for Data/Define/VSTech, and keeps that map for the rest of the run.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The research bonuses by type, from Data/Define/VSTech (Tech elements with type, value, value2 and
/// the baseLevel they open at).
/// </summary>
public class VSTechDefine
{
    static Dictionary<VSTechType, VSTech> _dict;

    public static VSTech Get(VSTechType type)
    {
        VSTech result;
        // Null for a type that no Tech element defines, so callers must check.
        return _Dict().TryGetValue(type, out result) ? result : null;
    }

    public static IEnumerable<VSTech> GetAll()
    {
        return _Dict().Values;
    }

    static Dictionary<VSTechType, VSTech> _Dict()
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
                    tech.baseLevel = CibaXmlUtils.ReadAttrInt(e, "baseLevel", 1);
                    // Keyed by type, so a later Tech of the same type, even in another document,
                    // replaces an earlier one.
                    _dict[tech.type] = tech;
                }
            }
        }
        return _dict;
    }
}
