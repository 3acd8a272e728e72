using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The skills' definitions, one Data/Define/Skill document a skill, by name: the root's attributes
/// (type, castType, skillPoint, cooldown, duration, castRadius), its BaseAttr values, what
/// LevelUpAdd adds a level and StarUpAdd a star, and the tags of the drivers it takes
/// (AllowDrivers).
/// </summary>
public class SkillDefine
{
    static Dictionary<string, XmlDocument> m_DocDict = new Dictionary<string, XmlDocument>();

    public static void Init()
    {
        m_DocDict = CibaXmlLoad.LoadAllFromAsset("Data/Define/Skill");
    }

    /// <summary>
    /// The definition's root and value nodes, and its class: type, or Skill plus its name. A name
    /// with no definition gives null nodes.
    /// </summary>
    public static void GetSkillInfo(string name, out XmlElement info, out XmlElement baseAttr, out XmlElement levelUpAdd, out XmlElement starUpAdd, out string typeName)
    {
        XmlDocument doc;
        info = m_DocDict.TryGetValue(name, out doc) ? doc.DocumentElement : null;
        baseAttr = info != null ? info["BaseAttr"] : null;
        levelUpAdd = info != null ? info["LevelUpAdd"] : null;
        starUpAdd = info != null ? info["StarUpAdd"] : null;
        typeName = CibaXmlUtils.ReadAttrStr(info, "type", "Skill" + name);
    }

    /// <summary>
    /// The node whose children name the tags of the drivers the skill takes, or null, as
    /// SimpleUnitDefine.GetAllowDriverInfo gives a unit's.
    /// </summary>
    public static XmlElement GetSkillName(string name)
    {
        XmlDocument doc;
        return m_DocDict.TryGetValue(name, out doc) ? doc.DocumentElement["AllowDrivers"] : null;
    }
}
