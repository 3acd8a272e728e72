/// <summary>
/// The debuff an engine tearer missile puts on a unit: its engine loses the skill's percentage of
/// its speed, given back when the buff ends.
/// </summary>
public class BuffEngineTearer : Buff
{
	float _speedDown;

	public override void OnStart ()
	{
		_speedDown = unitOn.engine.moveSpeedBase * ((SkillEngineTearer)srcSkill).speedDownPercent / 100f;
		unitOn.engine.moveSpeedBuffAdd -= _speedDown;
	}

	public override void OnCancel ()
	{
		unitOn.engine.moveSpeedBuffAdd += _speedDown;
	}
}
