using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The player's research levels by type, saved as "VSTechData" (&lt;Tech type=".." level=".."/&gt;).
/// A research opens at level 1 once the base reaches the level its definition asks.
/// </summary>
public class VSTechData
{
    public const string filename = "VSTechData";

    public Dictionary<VSTechType, int> levels = new Dictionary<VSTechType, int>();

    public int GetTech(VSTechType type)
    {
        int level;
        return levels.TryGetValue(type, out level) ? level : 0;
    }

    public static VSTechData Load()
    {
        VSTechData data = new VSTechData();
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            foreach (XmlElement e in CibaXmlLoad.LoadFromSavePath(filename).SelectNodes("//Tech"))
            {
                data.levels[CibaXmlUtils.ReadAttrEnum<VSTechType>(e, "type", VSTechType.LightAttackAdd)] = CibaXmlUtils.ReadAttrInt(e, "level");
            }
        }
        return data;
    }

    public void Save()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("VSTech");
        doc.AppendChild(root);
        foreach (KeyValuePair<VSTechType, int> one in levels)
        {
            XmlElement e = doc.CreateElement("Tech");
            e.SetAttribute("type", one.Key.ToString());
            e.SetAttribute("level", one.Value.ToString());
            root.AppendChild(e);
        }
        CibaXmlLoad.SaveToSavePath(doc, filename);
    }

    /// <summary>
    /// Opens every research whose base level the player's base has reached, and saves.
    /// </summary>
    public void Check()
    {
        foreach (VSTech tech in VSTechDefine.GetAll())
        {
            if (!levels.ContainsKey(tech.type) && VSWorldData.fleet.baseInfo.level >= tech.baseLevel)
            {
                levels[tech.type] = 1;
            }
        }
        Save();
    }
}
