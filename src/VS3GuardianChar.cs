/*
 * Stores Characteristic lists in three scopes: shared by all units, per DefenceType slot, and per
 * unit name. GlobalBattle keeps two such stores in a static array, and Init must run before use
 * because the array starts with null slots. Lists are handed out by reference, so callers fill
 * them directly. Clear empties everything, and Debug logs the contents as one message.
 */
using System.Collections.Generic;

public class GlobalChars
{
    /// <summary>
    /// Eight slots, indexed by casting a DefenceType to int; the constructor fills each one with an
    /// empty list, so no slot is null.
    /// </summary>
    public List<Characteristic>[] defenceTypeChars = new List<Characteristic>[8];
    public List<Characteristic> commonChars = new List<Characteristic>();

    public class UnitNameChar
    {
        public string name;
        public List<Characteristic> chars;
    }

    public List<UnitNameChar> unitNameChars = new List<UnitNameChar>();

    public GlobalChars()
    {
        for(int i=0;i<defenceTypeChars.Length;++i)
        {
            defenceTypeChars[i] = new List<Characteristic>();
        }
    }

    public List<Characteristic> GetDefenceTypeChars(DefenceType type)
    {
        return defenceTypeChars[(int)type];
    }

    /// <summary>
    /// Does a linear search by exact name. On a miss it appends a new entry, so repeated calls with
    /// the same name return the same list.
    /// </summary>
    public List<Characteristic> GetOrCreateUnitNameChars(string name)
    {
        var u = unitNameChars.Find((c) => { return c.name == name; });
        if (u != null)
        {
            return u.chars;
        }
        u = new UnitNameChar()
        {
            name = name,
            chars = new List<Characteristic>()
        };
        unitNameChars.Add(u);

        return u.chars;
    }

    /// <summary>
    /// The per-type lists are emptied in place, but unit-name entries are dropped, so a list
    /// returned earlier by GetOrCreateUnitNameChars is no longer reachable from here.
    /// </summary>
    public void Clear()
    {
        commonChars.Clear();
        for(int i=0;i<defenceTypeChars.Length;++i)
        {
            defenceTypeChars[i].Clear();
        }
        unitNameChars.Clear();
    }

    public void Debug()
    {
        string s = string.Empty;
        s += "Common: ";
        for (int i = 0; i < commonChars.Count; ++i)
        {
            s += commonChars[i].type + "(" + commonChars[i].value + ") ";
            s += "\n";
        }
        s += "\n\n";

        for (int i=0;i< defenceTypeChars.Length; ++i)
        {
            s += (DefenceType)i + ": ";
            for (int j=0;j<defenceTypeChars[i].Count; ++j)
            {
                s += defenceTypeChars[i][j].type + "(" + defenceTypeChars[i][j].value + ") ";
            }
            s += "\n";
        }
        s += "\n\n";


        for (int i=0;i<unitNameChars.Count; ++i)
        {
            s += unitNameChars[i].name + ": ";
            for (int j=0;j< unitNameChars[i].chars.Count; ++j)
            {
                s += unitNameChars[i].chars[j].type + "(" + unitNameChars[i].chars[j].value + ") ";
            }
            s += "\n";
        }
        s += "\n";

        UnityEngine.Debug.Log(s);
    }
}


public class GlobalBattle
{
    /// <summary>
    /// Two stores at indexes 0 and 1. Both slots stay null until Init runs, and calling Init again
    /// replaces them with empty stores.
    /// </summary>
    public static GlobalChars[] chars = new GlobalChars[2];

    public static void Init()
    {
        chars[0] = new GlobalChars();
        chars[1] = new GlobalChars();
    }
}
