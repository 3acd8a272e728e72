using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The missions that battles are fought on, by id. Mission 0 is the tutorial battle.
/// </summary>
public class VSMissionData
{
    /// <summary>
    /// A mission: its enemy's level, faction and fleet, how its commander plays, and the events it
    /// adds to the battle.
    /// </summary>
    public class Mission
    {
        public int id;
        public int level;
        public int star;
        public int faction = 2;
        public string baseName = "Base";
        public string turretName = VSPlayerFleet.defaultTurret;
        public string[] units = VSPlayerFleet.defaultUnits;
        public string skillName = string.Empty;
        public AIPreference aiPreference = new AIPreference();
        public string missionSpecialName = string.Empty;

        /// <summary>
        /// What a win gives: money, bill and product points, and how many part fragment rolls,
        /// parts and blueprint rolls.
        /// </summary>
        public int money;
        public int bill;
        public int productPoint;
        public int partFragment;
        public int part;
        public int blueprint;

        /// <summary>
        /// Each event's class name and parameter string.
        /// </summary>
        public List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();
    }

    Dictionary<int, Mission> _missions = new Dictionary<int, Mission>();

    public void CreateTutorial()
    {
        _missions[0] = new Mission
        {
            id = 0,
            level = 1,
            star = 1
        };
    }

    /// <summary>
    /// Reads the missions of Data/Define/Mission: attributes id, level, star, faction, base,
    /// turret, units (comma separated), skill, rushLevel and cheatLevel, specialName, the reward's
    /// money, bill, productPoint, partFragment, part and blueprint, and Event children with a name
    /// and a param.
    /// </summary>
    public void Load()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(UnityEngine.Resources.Load<UnityEngine.TextAsset>("Data/Define/Mission").text);
        foreach (XmlElement e in doc.SelectNodes("/Missions/Mission"))
        {
            Mission m = new Mission();
            m.id = CibaXmlUtils.ReadAttrInt(e, "id", 0);
            m.level = CibaXmlUtils.ReadAttrInt(e, "level", 1);
            m.star = CibaXmlUtils.ReadAttrInt(e, "star", 0);
            m.faction = CibaXmlUtils.ReadAttrInt(e, "faction", m.faction);
            m.baseName = CibaXmlUtils.ReadAttrStr(e, "base", m.baseName);
            m.turretName = CibaXmlUtils.ReadAttrStr(e, "turret", m.turretName);
            if (e.HasAttribute("units"))
            {
                m.units = e.GetAttribute("units").Split(',');
            }
            m.skillName = CibaXmlUtils.ReadAttrStr(e, "skill", m.skillName);
            m.aiPreference.rushLevel = CibaXmlUtils.ReadAttrInt(e, "rushLevel", 0);
            m.aiPreference.cheatLevel = CibaXmlUtils.ReadAttrInt(e, "cheatLevel", 0);
            m.missionSpecialName = CibaXmlUtils.ReadAttrStr(e, "specialName", string.Empty);
            m.money = CibaXmlUtils.ReadAttrInt(e, "money", 0);
            m.bill = CibaXmlUtils.ReadAttrInt(e, "bill", 0);
            m.productPoint = CibaXmlUtils.ReadAttrInt(e, "productPoint", 0);
            m.partFragment = CibaXmlUtils.ReadAttrInt(e, "partFragment", 0);
            m.part = CibaXmlUtils.ReadAttrInt(e, "part", 0);
            m.blueprint = CibaXmlUtils.ReadAttrInt(e, "blueprint", 0);
            foreach (XmlElement ev in e.SelectNodes("Event"))
            {
                m.events.Add(new KeyValuePair<string, string>(ev.GetAttribute("name"), ev.GetAttribute("param")));
            }
            _missions[m.id] = m;
        }
    }

    /// <summary>
    /// The mission of that id, or null.
    /// </summary>
    public Mission Get(int id)
    {
        Mission m;
        return _missions.TryGetValue(id, out m) ? m : null;
    }
}
