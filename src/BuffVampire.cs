/*
 * On each hit dealt, the unit heals by a rounded-up percentage of the real damage, capped at max
 * hp, and the amount actually gained is shown as a popup.
 */
using UnityEngine;

public class BuffVampire : Buff
{
	SkillVampire skill;

	public override void OnStart()
	{
		skill = srcSkill as SkillVampire;
		base.OnStart();
	}

	public override void OnDamageOn(Unit target, IDamageSource damageSource, int realDamage)
	{
		int hpAdd = Mathf.CeilToInt(skill.hpVampirePercent * 0.01f * realDamage);
		// 吸血
		if (unitOn.isValid && unitOn.curHp < unitOn.hp)
		{
			unitOn.curHp += hpAdd;
			if (unitOn.curHp > unitOn.hp)
			{
				// The popup value is shrunk to the hp really gained.
				hpAdd -= unitOn.curHp - unitOn.hp;
				unitOn.curHp = unitOn.hp;
			}
			if (hpAdd > 0)
			{
				BattleTextPopManager.DrawAddHp(hpAdd, unitOn.faction, unitOn.transform.position, false);
			}
		}
	}
}
