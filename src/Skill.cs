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
}

public enum DamageMode
{
	Normal,
	DPC,
}
