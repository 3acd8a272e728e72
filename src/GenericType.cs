/// <summary>
/// The kinds of item a fleet holds.
/// </summary>
public enum GenericType
{
    Unit,
    CustomUnit,
    SingleUnit,
    Turret,
    Base,
    BaseSkill,
}
