global using GenericType = VS2GenericSource.GenericType;

public partial class VS2GenericSource
{
    /// <summary>
    /// The kinds of item a fleet holds. SingleUnit is the older screens' name for Unit.
    /// </summary>
    public enum GenericType
    {
        Unit,
        CustomUnit,
        Turret,
        Base,
        BaseSkill,
        SingleUnit = Unit,
    }
}
