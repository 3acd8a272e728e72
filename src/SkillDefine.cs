using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The skills' definitions, one Data/Define/Skill document a skill, by name.
/// </summary>
public class SkillDefine
{
    static Dictionary<string, XmlDocument> m_DocDict = new Dictionary<string, XmlDocument>();

    public static void Init()
    {
        m_DocDict = CibaXmlLoad.LoadAllFromAsset("Data/Define/Skill");
    }

    /// <summary>
    /// The definition's root element; throws for a name with no definition.
    /// </summary>
    public static XmlElement Get(string name)
    {
        return m_DocDict[name].DocumentElement;
    }
}
