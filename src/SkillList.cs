using System.Collections.Generic;

/// <summary>
/// The skills a unit carries, by name.
/// </summary>
public class SkillList
{
    List<Skill> _skills = new List<Skill>();

    public void Add(Skill skill)
    {
        _skills.Add(skill);
    }

    /// <summary>
    /// The skill of that name, or null.
    /// </summary>
    public Skill Get(string name)
    {
        return _skills.Find(s => s.name == name);
    }

    public void Update(float dt)
    {
        for (int i = 0; i < _skills.Count; i++)
        {
            _skills[i].Update(dt);
        }
    }
}
