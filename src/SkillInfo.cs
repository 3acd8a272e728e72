using System.Xml;

/// <summary>
/// A skill a part carries, by name.
/// </summary>
public class SkillInfo
{
    public string name = string.Empty;

    public int level = 1;

    public int star;

    public SkillInfo()
    {
    }

    /// <summary>
    /// A skill at its part's level and star, raised by levelAdd and starAdd.
    /// </summary>
    public SkillInfo(string name, IPartLevel partLevel, int levelAdd, int starAdd)
    {
        this.name = name;
        this.level = partLevel.level + levelAdd;
        this.star = partLevel.star + starAdd;
    }

    /// <summary>
    /// Its cooldown from its definition, as "20s", after "Cooldown" with showLabel.
    /// </summary>
    public string ToCDText(bool showLabel)
    {
        XmlElement info, level1, level10, level10Plus;
        string typeName;
        SkillDefine.GetSkillInfo(name, out info, out level1, out level10, out level10Plus, out typeName);
        string text = CibaXmlUtils.ReadAttrFloat(info, "cooldown") + "s";
        return showLabel ? CibaLocalization.GetUI("Cooldown") + " " + text : text;
    }

    public string ToNameText()
    {
        return CibaLocalization.GetCore("Skill", name);
    }

    /// <summary>
    /// Its description at its level, after its name with showName.
    /// </summary>
    public string ToInfoText(bool showName)
    {
        string text = CibaLocalization.FormatCore("SkillDesc", name, level);
        return showName ? ToNameText() + "\n" + text : text;
    }
}
