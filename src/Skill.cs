using System;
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
/// A skill that a unit carries. Each kind reads its values from its definition nodes in OnInit.
/// </summary>
public class Skill : BaseSkill
{
	protected virtual void OnInit (System.Xml.XmlElement skillNode, System.Xml.XmlElement skillBaseAttrNode, System.Xml.XmlElement skillLevelUpAddNode, System.Xml.XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
	}
}
