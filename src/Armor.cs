using System.Xml;
using UnityEngine;

/// <summary>
/// An armour plate's behaviour: the armour, armour hp and recovery its definition gives at the
/// part's level and star, with its traits, and the hull it adds to its unit.
/// </summary>
public class Armor : PartImp
{
    [HideInInspector]
    public int armor;

    [HideInInspector]
    public int armorHp;

    [HideInInspector]
    public float armorRps;

    [HideInInspector]
    public int curArmorHp;

    static float _Read(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part, string attr)
    {
        return CibaXmlUtils.ReadAttrFloat(e_base, attr, 0) + (part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, attr, 0)
            + part.star * CibaXmlUtils.ReadAttrFloat(e_starup, attr, 0);
    }

    public void MC_CalAttributeAtPart()
    {
        Part part = GetComponent<Part>();
        XmlElement e_b = PartDefine.GetBaseAttrInfo(transform.name);
        XmlElement e_l = PartDefine.GetLevelUpAdd(transform.name);
        XmlElement e_s = PartDefine.GetStarUpAdd(transform.name);

        armor = (int)_Read(e_b, e_l, e_s, part, "armor") + part.charList.GetCharGainInt(CharType.ArmorAdd);
        armorHp = (int)_Read(e_b, e_l, e_s, part, "armorHp") + part.charList.GetCharGainInt(CharType.ArmorHpAdd);
        armorRps = _Read(e_b, e_l, e_s, part, "armorRps");
        curArmorHp = armorHp;

        if (part.unit != null)
        {
            UnitGainInfo gain = new UnitGainInfo();
            gain.Load(e_b, e_l, e_s, part);
            part.unit.mainInfo.Add(gain, false);
        }
    }

    /// <summary>
    /// Whether the plate still holds, as the hp bars show it.
    /// </summary>
    public bool IsWork()
    {
        return curArmorHp > 0;
    }

    public void MC_WriteInfoText(PartInfoText pi)
    {
        pi.Add(ToArmorText(), string.Empty);
        pi.Add(ToArmorHpText(), string.Empty);
        pi.Add(ToArmorRpsText(), string.Empty);
    }

    public string ToArmorText()
    {
        return Const.AttributeText("Armor", armor.ToString());
    }

    public string ToArmorHpText()
    {
        return Const.AttributeText("ArmorHp", armorHp.ToString());
    }

    public string ToArmorRpsText()
    {
        return Const.AttributeText("ArmorRps", armorRps.ToString());
    }
}
