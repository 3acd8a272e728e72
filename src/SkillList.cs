using System.Collections.Generic;
using System.Linq;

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

    /// <summary>
    /// The skills of a kind.
    /// </summary>
    public List<T> GetAll<T>() where T : Skill
    {
        return _skills.OfType<T>().ToList();
    }

    public void Update()
    {
        for (int i = 0; i < _skills.Count; i++)
        {
            _skills[i].OnUpdate();
        }
    }
}
