using UnityEngine;

/// <summary>
/// A part fitted to a unit: its level and star, its characteristics and skills. A simple unit
/// carries one on its root for its own characteristics. Only what the battle calls is here; the
/// parts and unit editor work adds the rest.
/// </summary>
public class Part : MonoBehaviour, ICharProvider
{
    [HideInInspector]
    public Unit unit;

    [HideInInspector]
    public int level = 1;

    [HideInInspector]
    public int star;

    /// <summary>
    /// Levels given on top of its own, such as by drivers.
    /// </summary>
    [HideInInspector]
    public int levelAdd;

    [HideInInspector]
    public PartType partType;

    [HideInInspector]
    public PartImp partImp;

    public CharacteristicList charList = new CharacteristicList();

    public SkillInfoList skillInfoList = new SkillInfoList();

    public void LevelUp(int count)
    {
        level += count;
    }

    public int GetLevel()
    {
        return level;
    }

    public int GetStar()
    {
        return star;
    }
}
