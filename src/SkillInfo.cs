/// <summary>
/// A skill a part carries, by name.
/// </summary>
public class SkillInfo
{
    public string name = string.Empty;
}
