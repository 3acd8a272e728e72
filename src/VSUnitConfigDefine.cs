using System.Collections.Generic;
using System.Xml;

/// <summary>
/// How each unit takes part in battle, from Data/Define/VSUnitConfig: its build cost in build and
/// skill points, whether it is a boss, its roles for the enemy commander, its strength, and the
/// controller it fights with.
/// </summary>
public class VSUnitConfigDefine
{
    public string name;
    public int buildPoint;
    public int buildSkillPoint;
    public bool isBoss;
    public VSUnitPosition position;
    public VSUnitPosition position2;
    public float strength;
    public float levelCostFactor;
    public string ai;

    static Dictionary<string, VSUnitConfigDefine> _dict = new Dictionary<string, VSUnitConfigDefine>();

    public static void Init()
    {
        _dict.Clear();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(UnityEngine.Resources.Load<UnityEngine.TextAsset>("Data/Define/VSUnitConfig").text);
        foreach (XmlElement e in doc.SelectNodes("/VSUnitConfig/Unit"))
        {
            VSUnitConfigDefine c = new VSUnitConfigDefine();
            c.name = e.GetAttribute("name");
            c.buildPoint = CibaXmlUtils.ReadAttrInt(e, "buildPoint", 0);
            c.buildSkillPoint = CibaXmlUtils.ReadAttrInt(e, "buildSkillPoint", 0);
            c.isBoss = CibaXmlUtils.ReadAttrBool(e, "isBoss", false);
            c.position = CibaXmlUtils.ReadAttrEnum<VSUnitPosition>(e, "position", VSUnitPosition.Main);
            c.position2 = CibaXmlUtils.ReadAttrEnum<VSUnitPosition>(e, "position2", c.position);
            c.strength = CibaXmlUtils.ReadAttrFloat(e, "strength", c.buildPoint);
            c.levelCostFactor = CibaXmlUtils.ReadAttrFloat(e, "levelCostFactor", 1f);
            c.ai = CibaXmlUtils.ReadAttrStr(e, "ai", "VSUnitAI");
            _dict[c.name] = c;
        }
    }

    public static VSUnitConfigDefine Get(string name)
    {
        return _dict[name];
    }
}
