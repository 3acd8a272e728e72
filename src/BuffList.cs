using System.Collections.Generic;

/// <summary>
/// The buffs on a unit, by name. Each frame they run and the ones whose time is over end; the
/// unit's attacks pass through them.
/// </summary>
public class BuffList
{
    List<Buff> _buffs = new List<Buff>();

    public void Add(Buff buff)
    {
        _buffs.Add(buff);
    }

    /// <summary>
    /// The buff of that name, or null.
    /// </summary>
    public Buff Get(string name)
    {
        return _buffs.Find(b => b.name == name);
    }

    /// <summary>
    /// Ends the buff and takes it off.
    /// </summary>
    public void CancelBuff(Buff buff)
    {
        if (_buffs.Remove(buff))
        {
            buff.OnCancel();
            buff.unitOn.OnBuffChange();
        }
    }

    public void Update(float dt)
    {
        foreach (Buff buff in _buffs.ToArray())
        {
            buff.Update(dt);
            if (buff.isOver)
            {
                CancelBuff(buff);
            }
        }
    }

    public void OnCalcAttackInfo(AttackInfo info)
    {
        for (int i = 0; i < _buffs.Count; i++)
        {
            _buffs[i].OnCalcAttackInfo(info);
        }
    }

    public void OnAttackOn(TargetPick pick, IDamageSource damageSource)
    {
        foreach (Buff buff in _buffs.ToArray())
        {
            buff.OnAttackOn(pick, damageSource);
        }
    }

    public void OnDamageOn(Unit target, IDamageSource damageSource, int realDamage)
    {
        foreach (Buff buff in _buffs.ToArray())
        {
            buff.OnDamageOn(target, damageSource, realDamage);
        }
    }
}
