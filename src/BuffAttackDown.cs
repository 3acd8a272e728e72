/// <summary>
/// Lowers the attack of the unit it is on by the skill's percentage.
/// </summary>
public class BuffAttackDown : Buff
{
	public override void OnCalcAttackInfo (AttackInfo info)
	{
		info.attack -= (int)(((SkillAttackDown)srcSkill).attackDownPercent / 100f * info.attack);
	}
}
