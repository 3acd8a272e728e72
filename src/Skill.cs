using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;


/// <summary>
/// Virtual damage object.
/// </summary>
public interface IDamageSource
{
	void OnAttackOn (TargetPick pick);
	
	/// <summary>
	/// Separate callbacks for hull, shield and armor damage, each with the target and an integer
	/// amount.
	/// </summary>
	void OnDamageOn (Unit target, int realDamage);
	
	void OnShieldDamageOn (Unit target, int realDamage);
	
	void OnArmorDamageOn (Unit target, int realDamage);
}

public enum AttackMode
{
	Normal,
	DPC,
	Cooldown,
	Continue,
}

public enum DamageMode
{
	Normal,
	DPC,
}

/// <summary>
/// A skill that a unit carries, or that a player casts through the centre part of its base. Each
/// kind reads its values from its definition nodes in OnInit.
/// </summary>
public class Skill : BaseSkill
{
	public Unit unit;
	public Part part;
	public int level = 1;
	public int star;

	bool _passiveStarted;

	/// <summary>
	/// The skill of that name from Data/Define/Skill: the class named Skill plus the name, unless
	/// the definition's type names another; its cast type, cost, cooldown, duration and cast radius
	/// from the root's attributes; then its kind's own values from BaseAttr, LevelUpAdd and
	/// StarUpAdd.
	/// </summary>
	public static Skill Create (string name, Unit unit, Part part, int level, int star)
	{
		XmlElement node, baseAttr, levelUpAdd, starUpAdd;
		string typeName;
		SkillDefine.GetSkillInfo (name, out node, out baseAttr, out levelUpAdd, out starUpAdd, out typeName);
		Skill skill = (Skill)Activator.CreateInstance (Type.GetType (typeName));
		skill.name = name;
		skill.unit = unit;
		skill.part = part;
		skill.level = level;
		skill.star = star;
		skill.castType = CibaXmlUtils.ReadAttrEnum<CastType> (node, "castType", CastType.Click);
		skill.skillPoint = CibaXmlUtils.ReadAttrInt (node, "skillPoint", 0);
		skill.cooldown = CibaXmlUtils.ReadAttrFloat (node, "cooldown", 0f);
		skill.duration = CibaXmlUtils.ReadAttrFloat (node, "duration", 0f);
		skill.castRadius = CibaXmlUtils.ReadAttrFloat (node, "castRadius", 0f);
		skill.OnInit (node, baseAttr, levelUpAdd, starUpAdd, null);
		return skill;
	}

	/// <summary>
	/// A passive skill starts on its first frame, once its unit is set up.
	/// </summary>
	public override void OnUpdate ()
	{
		if (mode == SkillMode.Passive && !_passiveStarted) {
			_passiveStarted = true;
			Cast ();
		}
		base.OnUpdate ();
	}

	protected virtual void OnInit (System.Xml.XmlElement skillNode, System.Xml.XmlElement skillBaseAttrNode, System.Xml.XmlElement skillLevelUpAddNode, System.Xml.XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
	}
}
