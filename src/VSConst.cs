using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's fixed values: the battle field's layout, in world units (three lanes side by side,
/// player 0's base below and player 1's above the centre), the fuel a battle takes, the fleet lists'
/// order and the level-up costs, and the parts' prices.
/// </summary>
public class VSConst
{
    public static readonly float[] battleVSmoveChannelPosX = { -500f, 0f, 500f };

    public const float battleVSBasePosY = 1500f;

    /// <summary>
    /// Where new units enter the field, in front of their base.
    /// </summary>
    public const float battleVSStartPosY = 1250f;

    /// <summary>
    /// Units further from the centre than this are out of the field and ignored.
    /// </summary>
    public const float battleVSFaraway = 3000f;

    /// <summary>
    /// Half the field's width; event units cross from beyond one edge to beyond the other.
    /// </summary>
    public const float battleFieldHalfX = 900f;

    /// <summary>
    /// The fuel a battle takes.
    /// </summary>
    public const int battleFuelCost = 5;

    public static readonly Color uiColorError = Color.red;

    /// <summary>
    /// The order the fleet lists show units, turrets and base skills in.
    /// </summary>
    public static readonly Dictionary<string, int> unitSort = new Dictionary<string, int>
    {
        { "Light1", 0 }, { "Light2", 1 }, { "Middle1", 2 }, { "Middle2", 3 }, { "Missile1", 4 }, { "Heavy1", 5 }, { "Heavy2", 6 }, { "Heavy3", 7 },
    };

    public static readonly Dictionary<string, int> turretSort = new Dictionary<string, int>
    {
        { "Turret", 0 }, { "Turret2", 1 },
    };

    public static readonly Dictionary<string, int> skillSort = new Dictionary<string, int>
    {
        { "BaseShootGuard", 0 }, { "BaseAttackDown", 1 },
    };

    /// <summary>
    /// A unit's next level costs 100 money a level, times its config's factor.
    /// </summary>
    public static int GetDefaultLevelUpMoneyCost(int level, float factor)
    {
        return (int)(100 * level * factor);
    }

    public static int GetSkillLevelUpMoneyCost(int level)
    {
        return 150 * level;
    }

    public static int GetTurretLevelUpMoneyCost(int level)
    {
        return 120 * level;
    }

    public static int GetBaseLevelUpMoneyCost(int level)
    {
        return 300 * level;
    }

    /// <summary>
    /// Money for the next level of a part: 100 a level, times its quality step.
    /// </summary>
    public static int GetPartLevelUpCost(PartData part)
    {
        return 100 * part.level * (part.quality + 1);
    }

    /// <summary>
    /// What a part sells for: its quality and value rate, plus half of what its levels cost.
    /// </summary>
    public static int GetPartSellMoney(PartData part)
    {
        return (int)(100 * (part.quality + 1) * part.valueRate) + 50 * (part.level - 1) * (part.quality + 1);
    }

    public static int GetPartDesignSellMoney(PartData part)
    {
        return 50 * (part.quality + 1);
    }

    /// <summary>
    /// The money that producing a random design costs, by the part it makes.
    /// </summary>
    public static int GetPartDesignRandomProductMoneyCost(PartData part)
    {
        return (int)(500 * (part.quality + 1) * part.valueRate);
    }

    /// <summary>
    /// The money a mission pays for its win: its money in Data/Define/Mission, twice that in hard
    /// mode.
    /// </summary>
    public static int GetMisssionRewardBase(int missionId, bool hard)
    {
        return VSMissionDefine.missionData.Get(missionId).money * (hard ? 2 : 1);
    }
}
