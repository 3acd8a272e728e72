using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A unit built from its SimpleUnit definition: the main frame's hull, engine and shield, and the
/// weapons its model carries, at the unit's level and star. Its own characteristics sit on a Part
/// on its root, as a fitted part's do.
/// </summary>
public class SimpleUnit : Unit
{
    static XmlSerializer _charReader = new XmlSerializer(typeof(Characteristic));

    /// <summary>
    /// Its armour plate; no simple unit's definition gives one, so its hp bar shows no armour row.
    /// </summary>
    public Armor armor;

    public void Load(XmlDocument doc, int level, int star)
    {
        this.unitClass = UnitClass.Simple;
        this.level = level;

        XmlElement info = SimpleUnitDefine.GetUnitInfo(doc);
        XmlElement mainFrame = (XmlElement)doc.SelectSingleNode("/SimpleUnit/MainFrame");
        unitSize = CibaXmlUtils.ReadAttrEnum<UnitSize>(info, "unitSize", UnitSize.Small);
        unitType = CibaXmlUtils.ReadAttrEnum<UnitType>(info, "unitType", UnitType.Normal);

        Part part = GetComponent<Part>();
        if (part == null)
        {
            part = gameObject.AddComponent<Part>();
        }
        part.unit = this;
        part.level = level;
        part.star = star;
        part.partType = PartType.MainFrame;
        this.rootPart = part;
        XmlElement chars = SimpleUnitDefine.GetCharacteristicsInfo(doc);
        if (chars != null)
        {
            foreach (XmlElement e in chars.SelectNodes("Characteristic"))
            {
                Characteristic c = (Characteristic)_charReader.Deserialize(new XmlNodeReader(e));
                c.provider = part;
                part.charList.Add(c);
            }
        }

        XmlElement b = SimpleUnitDefine.GetBaseAttrInfo(doc, PartType.MainFrame);
        XmlElement l = SimpleUnitDefine.GetLevelUpAdd(doc, PartType.MainFrame);
        XmlElement s = SimpleUnitDefine.GetStarUpAdd(doc, PartType.MainFrame);

        LoadMainInfo(mainFrame, b, l, s, part);
        mainInfo.Apply(this);

        EngineGainInfo engineGain = new EngineGainInfo();
        engineGain.Load(SimpleUnitDefine.GetEngineInfo(doc), null, null, part);
        engine.Add(engineGain, true);

        // A ShieldGen on the model turns the shield on.
        shieldInfo.Clear();
        shieldInfo.LoadInfoForSimpleUnit(mainFrame);
        ShieldGainInfo shieldGain = new ShieldGainInfo();
        shieldGain.Load(b, l, s, part);
        shieldInfo.Add(shieldGain, true);
        BroadcastMessage("MC_CalAttributeAtUnit");
        if (shieldInfo.shieldEnable)
        {
            shield = Shield.Create(this);
            shieldInfo.Apply(shield);
            shield.Init(this);
        }

        XmlElement weaponNode = SimpleUnitDefine.GetWeaponInfo(doc);
        foreach (Weapon w in GetComponentsInChildren<Weapon>(true))
        {
            w.Init(this, weaponNode, SimpleUnitDefine.GetBaseAttrInfo(doc, PartType.Weapon),
                SimpleUnitDefine.GetLevelUpAdd(doc, PartType.Weapon), SimpleUnitDefine.GetStarUpAdd(doc, PartType.Weapon), part);
            weapons.Add(w);
        }

        Collider2D body = GetComponent<Collider2D>();
        if (body != null)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 size = body.bounds.size;
            bound = new Bounds(body.offset, new Vector3(size.x / scale.x, size.y / scale.y, 0f));
            boundRadius = Mathf.Max(body.bounds.extents.x, body.bounds.extents.y);
            model.mainCollider = body;
        }

        curHp = hp;
        state = UnitState.Valid;

        XmlElement skills = SimpleUnitDefine.GetSkillsInfo(doc);
        if (skills != null)
        {
            foreach (XmlElement e in skills.ChildNodes)
            {
                skillList.Add(Skill.Create(e.Name, this, part, level, star));
            }
        }
    }

    /// <summary>
    /// Loads its definition again at its part's level and star.
    /// </summary>
    public override void Recalc()
    {
        Part part = GetComponent<Part>();
        part.charList.Clear();
        weapons.Clear();
        skillList = new SkillList();
        if (shield != null)
        {
            Destroy(shield.gameObject);
        }
        Load(SimpleUnitDefine.GetUnitDoc(unitName), part.level, part.star);
    }
}
