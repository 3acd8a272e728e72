/// <summary>
/// A skill that summons units beside its caster; summoning casts it. What it summons belongs to
/// the skills work.
/// </summary>
public class SkillSummonUnit : Skill
{
    public void Summon()
    {
        Cast();
    }
}
