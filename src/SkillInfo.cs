/// <summary>
/// A skill a part carries, by name.
/// </summary>
public class SkillInfo
{
    public string name = string.Empty;

    public string ToNameText()
    {
        return CibaLocalization.GetCore("SkillName", name);
    }

    /// <summary>
    /// The skill's description; with the name as its first line when withName is set.
    /// </summary>
    public string ToInfoText(bool withName)
    {
        string desc = CibaLocalization.GetCore("SkillDesc", name);
        return withName ? ToNameText() + "\n" + desc : desc;
    }
}
