/*
 * Combines a unit's main stats from its parts. The main part's values go into the Self fields, the
 * other parts' values are summed into the Base fields, and bonuses from a part's char list are
 * loaded separately. Apply turns these into the Char bonuses and writes the totals and resistances
 * onto a Unit. The text methods then format the same totals for display. The Char fields are
 * computed only in Apply, so Apply must run first for the text methods to show current bonus
 * figures.
 */
using System.Xml;
using UnityEngine;

public class UnitMainInfo
{
    public int hpSelf;
    public int hpBase;
    public int hpChar;

    public int powerSupplySelf;
    public int powerSupplyBase;
    public int powerSupplyChar;

    public int defenceSelf;
    public int defenceBase;
    public int defenceChar;

    public float dodgeSelf;
    public float dodgeBase;

    /// <summary>额外附加：附加可以到万</summary>
    public int hpAdd;
    /// <summary>额外附加：附加只能到%百分之多少</summary>
    public float hpAddPercent;
    /// <summary>额外附加：附加可以到万</summary>
    public int powerSupplyAdd;
    /// <summary>额外附加：附加可以到万</summary>
    public int defenceAdd;
    /// <summary>额外附加：附加只能到%百分之多少</summary>
    public float defenceAddPercent;
    /// <summary>额外附加：附加最大80%</summary>
    public float dodgeAdd;

    public DefenceType defenceType = DefenceType.Mini;
    public ResistanceListInfo resistanceListInfo = new ResistanceListInfo();
    public UnitMainInfo()
    {

    }
    public void Clear()
    {
        // Resets the summed and loaded values before stats are gathered again. The Char results,
        // defenceType and resistances are not touched here.
        this.hpSelf = 0;
        this.powerSupplySelf = 0;
        this.defenceSelf = 0;
        this.dodgeSelf = 0;

        this.hpBase = 0;
        this.powerSupplyBase = 0;
        this.defenceBase = 0;
        this.dodgeBase = 0;

        this.hpAdd = 0;
        this.hpAddPercent = 0;
        this.powerSupplyAdd = 0;
        this.defenceAdd = 0;
        this.defenceAddPercent = 0;
        this.dodgeAdd = 0;
    }
    public void LoadInfo(XmlElement infoNode)
    {
        this.defenceType = CibaXmlUtils.ReadAttrEnum<DefenceType>(infoNode, "defenceType", DefenceType.Mini);
    }
    public void Add(UnitGainInfo other, bool isMainPart = false)
    {
        if (isMainPart)
        {
            // The main part replaces the Self values and adds nothing to Base, so calling this
            // again for the main part overwrites rather than accumulates.
            this.hpSelf = other.hpBase;
            this.powerSupplySelf = other.powerSupplyBase;
            this.defenceSelf = other.defenceBase;
            this.dodgeSelf = other.dodgeBase;

            return;
        }

        // Every other part adds into Base, so Clear must run before a fresh round of Add calls to
        // avoid counting parts twice.
        this.hpBase += other.hpBase;
        this.powerSupplyBase += other.powerSupplyBase;
        this.defenceBase += other.defenceBase;
        this.dodgeBase += other.dodgeBase;
    }
    

    public void LoadChar(Part part)
    {
        if(part != null)
        {
            // The flat bonuses are read and cast to int, while the percent bonuses stay as floats.
            this.defenceAdd = (int)part.charList.GetCharGainInt(CharType.DefenceAdd);
            this.defenceAddPercent = part.charList.GetCharGainFloat(CharType.DefenceAddPercent);
            this.hpAdd = (int)part.charList.GetCharGainInt(CharType.HpAdd);
            this.hpAddPercent = part.charList.GetCharGainFloat(CharType.HpAddPercent);
            this.powerSupplyAdd = (int)part.charList.GetCharGainInt(CharType.PowerSupplyAdd);
            this.dodgeAdd = part.charList.GetCharGainFloat(CharType.Dodge);

            this.resistanceListInfo.LoadCharUnit(part);
        }

    }

    public void Apply(Unit u)
    {
        // The bonus is a percent of Base plus Self, then a flat add, truncated to int. For
        // example, hpBase 300, hpSelf 200, hpAddPercent 10 and hpAdd 50 give 500 * 0.1 + 50 = 100,
        // so the unit gets 600 hp.
        this.hpChar = (int)((hpBase + hpSelf) * (hpAddPercent / 100f) + hpAdd);
        this.defenceChar = (int)((defenceBase + defenceSelf) * (defenceAddPercent / 100f) + defenceAdd);
        // Power supply takes only the flat bonus; no percent applies to it.
        this.powerSupplyChar = powerSupplyAdd;

        u.hp = hpChar + hpBase + hpSelf;
        u.defence = defenceBase + defenceChar + defenceSelf;
        u.powerSupply = powerSupplyBase + powerSupplyChar + powerSupplySelf;

        u.dodge = dodgeBase + dodgeAdd + dodgeSelf;
        // The cap applies to the summed dodge from all three sources, not only to the added part.
        if (u.dodge > 80)
            u.dodge = 80;

        this.resistanceListInfo.Apply(u.resistanceList);

    }
    /// <summary>
    /// Builds the bracket shown after a total. With both parts positive it reads "(+base+char)",
    /// with the brackets and char part in green; for example, base 300 and char 100 give
    /// (+300+100). A zero or negative part is left out, and Self never appears.
    /// </summary>
    string BaseChar(int b, int c)
    {
        if (b > 0 && c > 0)
            return string.Format("<color=#00ff00ff>(</color>+{0}<color=#00ff00ff>+{1})</color>", b, c);
        if (b > 0)
            return string.Format("(+{0})", b);
        if (c > 0)
            return string.Format("<color=#00ff00ff>(+{0})</color>", c);
        return string.Empty;
    }
    public void ToInfoText(PartInfoText pi)
    {
        pi.Add(CibaLocalization.Get("DefenceType", "Name") + " " + CibaLocalization.Get("DefenceType", this.defenceType.ToString()), string.Empty);
        for (int i =0; i < this.resistanceListInfo.Length;i++)
        {
            pi.Add(this.resistanceListInfo.ToInfoText(i), string.Empty);            
        }
        // Each stat line is shown only when its total is positive.
        if (this.hpBase + this.hpChar + this.hpSelf > 0)
            pi.Add(Const.AttributeText("Hp", (hpBase + hpChar + hpSelf) + BaseChar(hpBase, hpChar)), string.Empty);

        if (this.defenceBase + this.defenceChar + this.defenceSelf > 0)
            pi.Add(Const.AttributeText("Defence", (defenceBase + defenceChar + defenceSelf) + BaseChar(defenceBase, defenceChar)), string.Empty);

        if (this.powerSupplyBase + this.powerSupplyChar + this.powerSupplySelf > 0)
            pi.Add(Const.AttributeText("PowerSupply", (powerSupplyBase + powerSupplyChar + powerSupplySelf) + BaseChar(powerSupplyBase, powerSupplyChar)), string.Empty);

    }
    public string ToHpText()
    {
        return Const.AttributeText("Hp", (hpBase + hpChar + hpSelf) + BaseChar(hpBase, hpChar));
    }
    public string ToDefenceText()
    {
        return Const.AttributeText("Defence", (defenceBase + defenceChar + defenceSelf) + BaseChar(defenceBase, defenceChar));
    }
    public string ToPowerSupplyText()
    {
        return Const.AttributeText("PowerSupply", (powerSupplyBase + powerSupplyChar + powerSupplySelf) + BaseChar(powerSupplyBase, powerSupplyChar));
    }


}
