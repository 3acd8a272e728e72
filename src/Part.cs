using System.Xml;
using UnityEngine;

/// <summary>
/// A part on a unit's model, named after its definition: its level and star, quality, traits and
/// skills, taken from its warehouse record. A main frame carries the slots other parts plug into;
/// a simple unit carries one on its root for its own characteristics.
/// </summary>
public class Part : MonoBehaviour, ICharProvider
{
    [HideInInspector]
    public Unit unit;

    /// <summary>
    /// The warehouse id of the record the part was built from; 0 for a unit's own part.
    /// </summary>
    [HideInInspector]
    public int id;

    [HideInInspector]
    public int level = 1;

    [HideInInspector]
    public int star;

    /// <summary>
    /// Levels given on top of its own, such as by drivers.
    /// </summary>
    [HideInInspector]
    public int levelAdd;

    [HideInInspector]
    public int quality;

    [HideInInspector]
    public int powerCost;

    [HideInInspector]
    public PartType partType;

    [HideInInspector]
    public PartSub partSub;

    [HideInInspector]
    public PartImp partImp;

    /// <summary>
    /// The slot the part is plugged into, or null for a loose part.
    /// </summary>
    [HideInInspector]
    public Slot slotPlug;

    public CharacteristicList charList = new CharacteristicList();

    public SkillInfoList skillInfoList = new SkillInfoList();

    /// <summary>
    /// The engine flames the part carries.
    /// </summary>
    public FlameCtrl flameCtrl = new FlameCtrl();

    public void LevelUp(int count)
    {
        level += count;
    }

    public int GetLevel()
    {
        return level;
    }

    public int GetStar()
    {
        return star;
    }

    /// <summary>
    /// A loose part built from its record, with its stats worked out for display.
    /// </summary>
    public static Part CreateSinglePartForShow(PartData partData)
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("Model/Part/" + partData.name));
        go.name = partData.name;
        Part part = go.GetComponent<Part>();
        if (part == null)
        {
            part = go.AddComponent<Part>();
        }
        part.Load(partData);
        part.RecalcSinglePartForShow();
        return part;
    }

    public void Load(PartData partData)
    {
        id = partData.id;
        level = partData.level;
        star = partData.star;
        quality = partData.quality;
        partType = PartDefine.GetType(partData.name);
        partSub = PartDefine.GetSub(partData.name);
        powerCost = PartDefine.GetPowerCost(partData.name);
        partImp = GetComponent<PartImp>();

        charList.Clear();
        foreach (Characteristic c in partData.charList)
        {
            Characteristic one = new Characteristic(c);
            one.provider = this;
            charList.Add(one);
        }
        skillInfoList.skillInfos.Clear();
        foreach (SkillData s in partData.skillList)
        {
            skillInfoList.skillInfos.Add(new SkillInfo { name = s.name });
        }
    }

    public void RecalcSinglePartForShow()
    {
        CalAttribute();
    }

    /// <summary>
    /// Loads the part's weapons from its definition and lets its behaviours (shield generator,
    /// armour) add what they give to its unit.
    /// </summary>
    public void CalAttribute()
    {
        XmlElement b = PartDefine.GetBaseAttrInfo(name);
        XmlElement l = PartDefine.GetLevelUpAdd(name);
        XmlElement s = PartDefine.GetStarUpAdd(name);
        foreach (Weapon w in GetComponentsInChildren<Weapon>(true))
        {
            if (w.GetComponentInParent<Part>() == this)
            {
                w.Init(unit, PartDefine.GetPartNode(name), b, l, s, this);
            }
        }
        SendMessage("MC_CalAttributeAtPart", SendMessageOptions.DontRequireReceiver);
    }

    public void PlugIn(Slot slot)
    {
        slotPlug = slot;
        slot.partPlugin = this;
        transform.SetParent(slot.transform, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        unit = slot.GetComponentInParent<Unit>();
    }

    public void PlugOut()
    {
        if (slotPlug != null)
        {
            slotPlug.partPlugin = null;
        }
        slotPlug = null;
        unit = null;
        transform.SetParent(null, false);
    }

    /// <summary>
    /// Shows the parts in the slots of a layer and dims the others; None and Overall show all.
    /// </summary>
    public void ShowLayer(SlotLayer layer)
    {
        foreach (Slot slot in GetComponentsInChildren<Slot>())
        {
            if (slot.partPlugin == null)
            {
                continue;
            }
            bool shown = layer == SlotLayer.None || slot.ShowInLayer(layer);
            foreach (SpriteRenderer sprite in slot.partPlugin.GetComponentsInChildren<SpriteRenderer>())
            {
                sprite.color = CibaColor.Alpha(sprite.color, shown ? 1f : 0.3f);
            }
        }
    }
}
