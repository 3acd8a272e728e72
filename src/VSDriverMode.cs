/// <summary>
/// What a driver gives: one or two characteristics, a skill's value, or levels.
/// </summary>
public enum VSDriverMode
{
    Char,
    MultiChar,
    Skill,
    LevelUp,
}
