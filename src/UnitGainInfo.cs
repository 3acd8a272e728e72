/*
 * Reads a part's hull stats from three attribute nodes: the base values first, then growth by
 * level and star added on top only when a level-up node and a part are both given.
 */
using System.Xml;

/// <summary>
/// The hull stats a part gives, from its attribute nodes: base, plus growth by level and star.
/// </summary>
public class UnitGainInfo
{
    public int hpBase;
    public int powerSupplyBase;
    public int defenceBase;
    public float dodgeBase;

    public void Load(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part)
    {
        hpBase = CibaXmlUtils.ReadAttrInt(e_base, "hp", 0);
        powerSupplyBase = CibaXmlUtils.ReadAttrInt(e_base, "powerSupply", 0);
        defenceBase = CibaXmlUtils.ReadAttrInt(e_base, "defence", 0);
        dodgeBase = CibaXmlUtils.ReadAttrFloat(e_base, "dodge", 0);
        // Each growth step is cut to an int, so level 3 with hp growth 2.5 adds (int)(2 * 2.5) =
        // 5; dodge never grows, and star adds nothing to power supply.
        if (e_levelup != null && part != null)
        {
            hpBase += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "hp", 0));
            powerSupplyBase += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "powerSupply", 0));
            defenceBase += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "defence", 0));

            hpBase += (int)(part.star * CibaXmlUtils.ReadAttrFloat(e_starup, "hp", 0));
            defenceBase += (int)(part.star * CibaXmlUtils.ReadAttrFloat(e_starup, "defence", 0));
        }
    }
}
