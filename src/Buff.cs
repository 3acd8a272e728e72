using System;

/// <summary>
/// An effect that a skill puts on a unit, named after the skill. It lasts the skill's duration,
/// or, without one, until it is cancelled. While on, it may change the unit's attacks and hear of
/// the unit's hits and the damage they do.
/// </summary>
public class Buff
{
    public string name = string.Empty;
    public Unit unitOn;
    public Skill srcSkill;

    /// <summary>
    /// Seconds the buff has been on.
    /// </summary>
    public float time;

    /// <summary>
    /// The skill's buff: the Buff class named after it (BuffAttackDown for AttackDown), or a plain
    /// one.
    /// </summary>
    public static Buff CreateAndAdd(Unit unit, Skill skill)
    {
        Type type = Type.GetType("Buff" + skill.name) ?? typeof(Buff);
        return _Add((Buff)Activator.CreateInstance(type), unit, skill);
    }

    public static T CreateAndAdd<T>(Unit unit, Skill skill, string param) where T : Buff, new()
    {
        return (T)_Add(new T(), unit, skill);
    }

    static Buff _Add(Buff buff, Unit unit, Skill skill)
    {
        buff.name = skill.name;
        buff.unitOn = unit;
        buff.srcSkill = skill;
        unit.buffList.Add(buff);
        buff.OnStart();
        unit.OnBuffChange();
        return buff;
    }

    /// <summary>
    /// Whether the buff has run its time.
    /// </summary>
    public bool isOver
    {
        get { return srcSkill != null && srcSkill.duration > 0f && time >= srcSkill.duration; }
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnCancel()
    {
    }

    public void Update(float dt)
    {
        time += dt;
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }

    public virtual void OnCalcAttackInfo(AttackInfo info)
    {
    }

    public virtual void OnAttackOn(TargetPick pick, IDamageSource damageSource)
    {
    }

    public virtual void OnDamageOn(Unit target, IDamageSource damageSource, int realDamage)
    {
    }
}
