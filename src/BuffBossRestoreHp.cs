/*
 * Buff that raises outgoing attack by a skill percentage and heals the unit in 0.1-second ticks,
 * capped at max hp.
 */
using UnityEngine;

public class BuffBossRestoreHp : Buff
{
	float _hpRC;
	float _timer = 0.1f;

	public override void OnCalcAttackInfo(AttackInfo info)
	{
		SkillBossRestoreHp skill = (SkillBossRestoreHp)srcSkill;
		info.attack += (int)(skill.attackAddPercent / 100f * info.attack);
	}

	public override void OnCancel()
	{

	}

	public override void OnStart()
	{
		SkillBossRestoreHp skill = (SkillBossRestoreHp)srcSkill;
		float totalHp = unitOn.hp * skill.hpRecoverPercent / 100f;
		// Per-tick heal: with hp 1000, 30% and duration 3, this gives 300 / 3 * 0.1 = 10 per tick.
		// Fractions are dropped when the heal is added.
		_hpRC = totalHp / skill.duration * 0.1f;
		_timer = 0;
	}

	protected override void OnUpdate()
	{
		_timer -= Time.deltaTime;
		if (_timer <= 0)
		{
			_timer = 0.1f;
			unitOn.curHp += (int)_hpRC;
			if (unitOn.curHp > unitOn.hp)
			{
				unitOn.curHp = unitOn.hp;
			}
		}
	}
}
