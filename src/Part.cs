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

    [HideInInspector]
    public PartType partType;

    [HideInInspector]
    public PartImp partImp;

    public CharacteristicList charList = new CharacteristicList();

    public SkillInfoList skillInfoList = new SkillInfoList();

    /// <summary>
    /// The engine flames the part carries.
    /// </summary>
    public FlameCtrl flameCtrl = new FlameCtrl();

    public int GetLevel()
    {
        return level;
    }

    public int GetStar()
    {
        return star;
    }
}
