/// <summary>
/// A skill's phase, running from ready through casting and activity to cooldown.
/// </summary>
public enum SkillState
{
    Ready,
    Casting,
    CastActivity,
    Cooldown,
}
