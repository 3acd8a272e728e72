/// <summary>
/// Part kinds. Characteristics below 4000 belong to the part type of their thousands digit, so
/// Weapon must stay 1. The names are also the element names of a SimpleUnit definition.
/// </summary>
public enum PartType
{
    MainFrame = 0,
    Weapon = 1,
    ShieldGen = 2,
    Armor = 3,
    Selfdst = 4,
    Module = 5,
}
