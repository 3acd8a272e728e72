using System.Collections.Generic;

/// <summary>
/// The player's research levels by type. Only what the battle's files call; the research work
/// loads and saves it.
/// </summary>
public class VSTechData
{
    public Dictionary<VSTechType, int> levels = new Dictionary<VSTechType, int>();

    public int GetTech(VSTechType type)
    {
        int level;
        return levels.TryGetValue(type, out level) ? level : 0;
    }
}
