/// <summary>
/// Hull classes. The values are the AntiList slots 0 to 5; slot 6 is shields and 7 armour.
/// </summary>
public enum DefenceType
{
    Mini,
    Light,
    Middle,
    Heavy,
    Super,
    Building,
}
