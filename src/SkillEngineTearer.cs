/// <summary>
/// The skill whose missiles tear engines. Its effect belongs to the skills work.
/// </summary>
public class SkillEngineTearer : Skill
{
}
