/// <summary>
/// The battle field's layout, in world units: three lanes side by side, player 0's base below and
/// player 1's above the centre.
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
}
