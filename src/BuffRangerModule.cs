/*
 * While active, the buff adds the skill's speed bonus to the engine and keeps the sprint flame on
 * each update. Attacking cancels it, which removes the bonus and stops the flame.
 */
using UnityEngine;

public class BuffRangerModule : Buff
{
	private bool _inCast;

	public override void OnCalcAttackInfo(AttackInfo info)
	{

	}

	public override void OnCancel()
	{
		unitOn.engine.moveSpeedBuffAdd -= ((SkillPartRangerModule)srcSkill).speedAdd;
		unitOn.rootPart.flameCtrl.StopSprint();
		_inCast = false;
	}

	public override void OnStart()
	{
		unitOn.engine.moveSpeedBuffAdd += ((SkillPartRangerModule)srcSkill).speedAdd;
		_inCast = true;
	}

	protected override void OnUpdate()
	{
		if (_inCast)
		{
			unitOn.rootPart.flameCtrl.StartSprint();
		}
	}

	public override void OnAttackOn(TargetPick pick ,IDamageSource damageSource)
	{
		unitOn.buffList.CancelBuff(this);
	}
}
