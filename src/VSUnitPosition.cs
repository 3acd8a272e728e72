/// <summary>
/// A unit's role for the enemy commander; six values, which index its unit lists.
/// </summary>
public enum VSUnitPosition
{
    None,
    Main,
    Tank,
    Speed,
    Carry,
    Support,
}
