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
    /// Half the field's width; event units cross from beyond one edge to beyond the other.
    /// </summary>
    public const float battleFieldHalfX = 900f;

    /// <summary>
    /// The money a mission pays for its win: 100 and 20 more for each mission id, twice that in
    /// hard mode.
    /// </summary>
    public static int GetMisssionRewardBase(int missionId, bool hard)
    {
        return (100 + 20 * missionId) * (hard ? 2 : 1);
    }
}
