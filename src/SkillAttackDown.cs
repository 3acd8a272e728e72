/// <summary>
/// The skill whose debuff an ion orb puts on what it hits. Its effect belongs to the skills work.
/// </summary>
public class SkillAttackDown : Skill
{
}
