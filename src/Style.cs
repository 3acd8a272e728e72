/// <summary>
/// A faction's look; the value indexes DefineModelStyle's tables.
/// </summary>
public enum Style
{
    Human = 0,
    Alien = 1,
}
