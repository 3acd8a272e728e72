using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Skill definitions by name, from Data/Define/Skill: the skill's Info (its class in type, its
/// castType and cooldown), its settings at level 1, level 10 and past 10, and the tags of the
/// drivers it takes (AllowDrivers). Only what the fleet's files call.
/// </summary>
public class SkillDefine
{
    static Dictionary<string, XmlDocument> _docs;

    static XmlElement _Get(string name, string node)
    {
        if (_docs == null)
        {
            _docs = CibaXmlLoad.LoadAllFromAsset("Data/Define/Skill");
        }
        XmlDocument doc;
        return _docs.TryGetValue(name, out doc) ? (XmlElement)doc.SelectSingleNode("/Skill/" + node) : null;
    }

    public static void GetSkillInfo(string name, out XmlElement info, out XmlElement settingLevel1, out XmlElement settingLevel10, out XmlElement settingLevel10Plus, out string typeName)
    {
        info = _Get(name, "Info");
        settingLevel1 = _Get(name, "Level1");
        settingLevel10 = _Get(name, "Level10");
        settingLevel10Plus = _Get(name, "Level10Plus");
        typeName = CibaXmlUtils.ReadAttrStr(info, "type");
    }

    /// <summary>
    /// The node whose children name the tags of the drivers the skill takes, or null, as
    /// SimpleUnitDefine.GetAllowDriverInfo gives a unit's.
    /// </summary>
    public static XmlElement GetSkillName(string name)
    {
        return _Get(name, "AllowDrivers");
    }
}
