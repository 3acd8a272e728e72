/*
 * Builds a unit's shield stats from its parts. ShieldGainInfo reads a part's base shield hp,
 * defence and rps from XML and adds level and star growth. ShieldInfo sums those gains, pulls flat
 * and percent bonuses from a part's char list, and Apply writes the totals, resistances and
 * geometry onto a Shield. ShieldGen is the part component that loads all three gain kinds and
 * feeds them to its unit's shieldInfo, mainInfo and engine. Apply uses whatever ShieldEnable, Add
 * and LoadChar have stored since the last Clear.
 */
using System;
using System.Xml;
using UnityEngine;
using DG.Tweening;
using CibaLib;
using Global;

/// <summary>
/// Accumulates one unit's shield stats. Self fields come from the main shield part, Base fields sum
/// the other parts, Add and AddPercent hold bonuses from LoadChar, and Char fields are derived in
/// Apply.
/// </summary>
public class ShieldInfo {
	public float shieldRadiusX = 0.0f;
	public float shieldRadiusY = 0.0f;

	public float shieldOffsetX = 0.0f;
	public float shieldOffsetY = 0.0f;

	public bool shieldEnable = false;
	public int hpBase = 0;
	public int hpAdd = 0;
	public float hpAddPercent = 0;
	public int hpChar = 0;
	public int hpSelf = 0;
	public int defenceBase = 0;
	public int defenceAdd = 0;
	public float defenceAddPercent = 0;
	public int defenceChar = 0;
	public int defenceSelf = 0;
	public float rpsBase = 0;
	public float rpsAdd = 0;
	public float rpsChar = 0;
	public float rpsSelf = 0;
	public ResistanceListInfo resistanceListInfo = new ResistanceListInfo();

	/// <summary>
	/// Nothing here changes this value, so Apply always passes 1 to the shield.
	/// </summary>
	private float sizeScale = 1.0f;

	/// <summary>
	/// LoadInfo and LoadInfoForSimpleUnit read the same four geometry attributes, each defaulting
	/// to 0; neither touches the stat fields.
	/// </summary>
	public void LoadInfo(XmlElement e) {
		shieldRadiusX = CibaXmlUtils.ReadAttrFloat(e, "shieldRadiusX", 0);
		shieldRadiusY = CibaXmlUtils.ReadAttrFloat(e, "shieldRadiusY", 0);

		shieldOffsetX = CibaXmlUtils.ReadAttrFloat(e, "shieldOffsetX", 0);
		shieldOffsetY = CibaXmlUtils.ReadAttrFloat(e, "shieldOffsetY", 0);
	}

	public void LoadInfoForSimpleUnit(XmlElement mf) {
		shieldRadiusX = CibaXmlUtils.ReadAttrFloat(mf, "shieldRadiusX", 0);
		shieldRadiusY = CibaXmlUtils.ReadAttrFloat(mf, "shieldRadiusY", 0);

		shieldOffsetX = CibaXmlUtils.ReadAttrFloat(mf, "shieldOffsetX", 0);
		shieldOffsetY = CibaXmlUtils.ReadAttrFloat(mf, "shieldOffsetY", 0);
	}

	/// <summary>
	/// 轮船的最终的防御力, 血，防御;
	/// </summary>
	/// <param name="shield">Shield.</param>
	public void Apply(Shield shield) {
		// The percent bonus scales only Self plus Base, then the flat bonus is added. Example:
		// hpSelf 100, hpBase 50, hpAddPercent 20 and hpAdd 10 give 150 * 0.2 + 10 = 40, cast to
		// int.
		hpChar = (int)((hpSelf + hpBase) * (hpAddPercent / 100f) + hpAdd);

		defenceChar = (int)((defenceSelf + defenceBase) * (defenceAddPercent / 100f) + defenceAdd);

		// rps has no percent bonus, so its char part is the flat bonus alone.
		rpsChar = rpsAdd;

		///对于没有开启shield的Unit，因为shield在运行中也没有被破坏，所以在这里归零。
		if (!shieldEnable) {
			shield.hp = 0;
			shield.defence = 0;
			shield.rps = 0f;
		} else {
			// The total is Base + Char + Self; with the example above, shield.hp = 50 + 40 + 100 =
			// 190.
			shield.hp = hpChar + hpBase + hpSelf;
			shield.defence = defenceBase + defenceChar + defenceSelf;
			shield.rps = rpsBase + rpsChar + rpsSelf;
			// Resistances are written only for enabled shields.
			resistanceListInfo.Apply(shield.resistanceList);
		}
		// Geometry is copied whether or not the shield is enabled.
		shield.shieldRadiusX = shieldRadiusX;
		shield.shieldRadiusY = shieldRadiusY;
		shield.shieldOffsetX = shieldOffsetX;
		shield.shieldOffsetY = shieldOffsetY;
		shield.sizeScale = sizeScale;
	}

	public void ShieldEnable() {
		shieldEnable = true;
	}

	/// <summary>
	/// With isMain, the part's values replace the Self fields, so only the last main part counts;
	/// otherwise they add into the Base fields.
	/// </summary>
	public void Add(ShieldGainInfo other, bool isMain = false) {
		if (isMain) {
			hpSelf = other.hpBase;
			defenceSelf = other.defenceBase;
			rpsSelf = other.rpsBase;
		} else {
			hpBase += other.hpBase;
			defenceBase += other.defenceBase;
			rpsBase += other.rpsBase;
		}
	}

	/// <summary>
	/// 加载从part身上加载附加属性
	/// </summary>
	/// <param name="part">Part.</param>
	public void LoadChar(Part part) {
		if (part != null) {
			// Each call overwrites the bonus fields instead of adding to them, so the last part
			// loaded wins. A null part leaves them unchanged.
			defenceAdd = part.charList.GetCharGainInt(CharType.ShieldDefenceAdd);
			defenceAddPercent = part.charList.GetCharGainFloat(CharType.ShieldDefenceAddPercent);

			hpAdd = part.charList.GetCharGainInt(CharType.ShieldHpAdd);
			hpAddPercent = part.charList.GetCharGainFloat(CharType.ShieldHpAddPercent);

			rpsAdd = part.charList.GetCharGainFloat(CharType.ShieldRpsAdd);

			resistanceListInfo.LoadCharShield(part);
		}
	}

	/// <summary>
	/// Resets the stats and the enable flag, but keeps the geometry and resistanceListInfo.
	/// </summary>
	public void Clear() {
		shieldEnable = false;

		hpSelf = 0;
		defenceSelf = 0;
		rpsSelf = 0;

		hpBase = 0;
		defenceBase = 0;
		rpsBase = 0;

		hpAdd = 0;
		hpAddPercent = 0;

		defenceAdd = 0;
		defenceAddPercent = 0;

		rpsAdd = 0;

		hpChar = 0;

		defenceChar = 0;

		rpsChar = 0;
	}

	/// <summary>
	/// Builds the suffix shown after a total: the base and char parts in brackets, with the
	/// brackets and the char part in green. Non-positive parts are dropped, and an empty string is
	/// returned when neither part is positive. Example: b 50 and c 40 give (+50+40).
	/// </summary>
	private string BaseChar(int b, int c) {
		if (b > 0 && c > 0) {
			return string.Format("<color=#00ff00ff>(</color>+{0}<color=#00ff00ff>+{1})</color>", b, c);
		}

		if (b > 0) {
			return string.Format("(+{0})", b);
		}

		if (c > 0) {
			return string.Format("<color=#00ff00ff>(+{0})</color>", c);
		}
		return string.Empty;
	}

	/// <summary>
	/// Float overload with the same layout; F rounds each value to a whole number.
	/// </summary>
	private string BaseChar(float b, float c) {
		if (b > 0 && c > 0) {
			return string.Format("<color=#00ff00ff>(</color>+{0}<color=#00ff00ff>+{1})</color>", F(b), F(c));
		}

		if (b > 0) {
			return string.Format("(+{0})", F(b));
		}

		if (c > 0) {
			return string.Format("<color=#00ff00ff>(+{0})</color>", F(c));
		}
		return string.Empty;
	}

	/// <summary>
	/// Math.Round rounds halves to even by default, so 2.5 shows as 2 and 3.5 as 4.
	/// </summary>
	private string F(float v) {
		return string.Format("{0}", Math.Round(v, 0));
	}

	public void ToInfoText(PartInfoText pi) {
		// Adds the header line first, then one line per resistance, then each stat line only when
		// its total is positive.
		pi.Add(CibaLocalization.Get("DefenceType", "Name") + " " + CibaLocalization.Get("DefenceType", "Shield"), string.Empty);

		for (int i = 0; i < resistanceListInfo.Length; ++i) {
			pi.Add(resistanceListInfo.ToInfoText(i), string.Empty);
		}

		if (hpBase + hpChar + hpSelf > 0) {
			pi.Add(Const.AttributeText("ShieldHp", (hpBase + hpChar + hpSelf).ToString() + BaseChar(hpBase, hpChar)), string.Empty);
		}
		if (defenceBase + defenceChar + defenceSelf > 0) {
			pi.Add(Const.AttributeText("ShieldDefence", (defenceBase + defenceChar + defenceSelf).ToString() + BaseChar(defenceBase, defenceChar)), string.Empty);
		}
		if (rpsBase + rpsChar + rpsSelf > 0) {
			pi.Add(Const.AttributeText("ShieldRps", F(rpsBase + rpsChar + rpsSelf) + BaseChar(rpsBase, rpsChar)), string.Empty);
		}
	}

	/// <summary>
	/// Unlike ToInfoText, these three methods return their line even when the total is zero.
	/// </summary>
	public string ToHpText() {
		return Const.AttributeText("ShieldHp", (hpBase + hpChar + hpSelf).ToString() + BaseChar(hpBase, hpChar));
	}

	public string ToDefenceText() {
		return Const.AttributeText("ShieldDefence", (defenceBase + defenceChar + defenceSelf).ToString() + BaseChar(defenceBase, defenceChar));
	}

	public string ToRpsText() {
		return Const.AttributeText("ShieldRps", F(rpsBase + rpsChar + rpsSelf) + BaseChar(rpsBase, rpsChar));
	}

}

/// <summary>
/// 护盾的基础攻击信息
/// </summary>
public class ShieldGainInfo {
	/// <summary>
	/// Hold one part's values after level and star growth.
	/// </summary>
	public int hpBase = 0;
	public int defenceBase = 0;
	public float rpsBase = 0;

	/// <summary>
	/// 从part身上加载基础属性
	/// </summary>
	/// <param name="e_base"></param>
	/// <param name="e_levelup"></param>
	/// <param name="e_starup"></param>
	/// <param name="part"></param>
	public void Load(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part) {
		// Base values come from e_base. Level growth counts from level 1, so a level-1 part gets
		// none. Example: shieldHp 100, level-up shieldHp 12.5, level 3, star 2 and star-up
		// shieldHp 5 give 100 + (int)(2 * 12.5) + (int)(2 * 5) = 135.
		hpBase = CibaXmlUtils.ReadAttrInt(e_base, "shieldHp", 0);
		defenceBase = CibaXmlUtils.ReadAttrInt(e_base, "shieldDefence", 0);
		rpsBase = CibaXmlUtils.ReadAttrFloat(e_base, "shieldRps", 0);
		// Star growth also sits inside this check, so e_starup is read only when both e_levelup
		// and part are present.
		if (e_levelup != null && part != null) {
			hpBase += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldHp", 0));
			defenceBase += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldDefence", 0));
			// rps growth is cast to int before it is added to the float base.
			rpsBase += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldRps", 0));

			hpBase += (int)(part.star * CibaXmlUtils.ReadAttrFloat(e_starup, "shieldHp", 0));
			defenceBase += (int)(part.star * CibaXmlUtils.ReadAttrFloat(e_starup, "shieldDefence", 0));
			rpsBase += (int)(part.star * CibaXmlUtils.ReadAttrFloat(e_starup, "shieldRps", 0));
		}
	}

	/// <summary>
	/// Lists only the positive base values, without char bonuses.
	/// </summary>
	public void ToInfoText(PartInfoText pi) {
		if (hpBase > 0) {
			pi.Add(Const.AttributeText("ShieldHp", hpBase.ToString()), string.Empty);
		}
		if (defenceBase > 0) {
			pi.Add(Const.AttributeText("ShieldDefence", defenceBase.ToString()), string.Empty);
		}
		if (rpsBase > 0) {
			pi.Add(Const.AttributeText("ShieldRps", rpsBase.ToString()), string.Empty);
		}
	}
}

/// <summary>
/// 护盾控制器
/// </summary>
public class ShieldGen : PartImp {
	/// <summary>
	/// 飞机
	/// </summary>
	private Unit m_myUnit;

	/// <summary>
	/// 护盾基础属性
	/// </summary>
	private ShieldGainInfo shieldGainInfo = new ShieldGainInfo();

	/// <summary>
	/// 战机部件增益
	/// </summary>
	private UnitGainInfo m_Info = new UnitGainInfo();

	/// <summary>
	/// 引擎增益定义
	/// </summary>
	private EngineGainInfo m_EngineGainInfo = new EngineGainInfo();

	/// <summary>
	/// 模拟MatriceModel的CalAttributeAtPart方法
	/// </summary>
	public void MC_CalAttributeAtPart() {
		// Needs a Part on the same object, and the transform name keys all three XML lookups.
		Part part = GetComponent<Part>();
		m_myUnit = part.unit;

		XmlElement e_b = PartDefine.GetBaseAttrInfo(transform.name);
		XmlElement e_l = PartDefine.GetLevelUpAdd(transform.name);
		XmlElement e_s = PartDefine.GetStarUpAdd(transform.name);

		m_Info.Load(e_b, e_l, e_s, part);
		m_EngineGainInfo.Load(e_b, e_l, e_s, part);
		shieldGainInfo.Load(e_b, e_l, e_s, part);

		// Without a unit, the gains stay local, where MC_WriteInfoText uses shieldGainInfo.
		if (m_myUnit != null) {
			m_myUnit.shieldInfo.ShieldEnable();
			m_myUnit.shieldInfo.LoadChar(part);
			m_myUnit.mainInfo.Add(m_Info, false);
			m_myUnit.engine.Add(m_EngineGainInfo, false);
			// Passed as main, so this part's shield values become the unit's Self fields.
			m_myUnit.shieldInfo.Add(this.shieldGainInfo, true);
		}
	}

	public void MC_CalAttributeAtUnit() {
		Part part = GetComponent<Part>();
		// Here the Unit comes from this same object, and only the enable flag and char bonuses are
		// set; no XML is read.
		m_myUnit = GetComponent<Unit>();
		if (m_myUnit != null) {
			m_myUnit.shieldInfo.ShieldEnable();
			m_myUnit.shieldInfo.LoadChar(part);
		}
	}

	/// <summary>
	/// 显示说明文字使用标题栏
	/// </summary>
	/// <param name="pi">Pi.</param>
	public void MC_WriteInfoText(PartInfoText pi) {
		// Without a unit, builds a throwaway ShieldInfo from this part alone. Its Base fields stay
		// zero, so the char formulas here use Self only, which gives the same result as Apply when
		// Base is 0.
		if (m_myUnit == null) {
			ShieldInfo s = new ShieldInfo();
			s.LoadChar(GetComponent<Part>());
			s.Add(this.shieldGainInfo, true);
			s.hpChar = (int)(s.hpSelf * (s.hpAddPercent / 100f) + s.hpAdd);
			s.defenceChar = (int)(s.defenceSelf * (s.defenceAddPercent / 100f) + s.defenceAdd);
			s.rpsChar = s.rpsAdd;

			s.ToInfoText(pi);
		} else {
			// With a unit, shows the unit's accumulated ShieldInfo, which covers every part added
			// to it so far.
			m_myUnit.shieldInfo.ToInfoText(pi);
		}
	}
}
