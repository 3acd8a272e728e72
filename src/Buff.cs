/// <summary>
/// An effect that a skill puts on a unit, named after the skill.
/// </summary>
public class Buff
{
    public string name = string.Empty;
    public Unit unitOn;
    public Skill skill;

    public static Buff CreateAndAdd(Unit unit, Skill skill)
    {
        return CreateAndAdd<Buff>(unit, skill, string.Empty);
    }

    public static T CreateAndAdd<T>(Unit unit, Skill skill, string param) where T : Buff, new()
    {
        T buff = new T { name = skill.name, unitOn = unit, skill = skill };
        unit.buffList.Add(buff);
        unit.OnBuffChange();
        return buff;
    }
}
