using System.Collections.Generic;

/// <summary>
/// The buffs on a unit, by name.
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
}
