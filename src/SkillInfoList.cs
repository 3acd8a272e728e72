/*
 * Holds a part's skill infos; Contain matches a skill by exact name.
 */
using System.Collections.Generic;

public class SkillInfoList
{
    public List<SkillInfo> skillInfos = new List<SkillInfo>();

    public int Count
    {
        get { return skillInfos.Count; }
    }

    public bool Contain(string name)
    {
        return skillInfos.Exists(s => s.name == name);
    }
}
