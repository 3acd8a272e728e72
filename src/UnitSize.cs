/// <summary>
/// Sizes in order: up to Building, aim is tight; larger ones are aimed at loosely.
/// </summary>
public enum UnitSize
{
    Small,
    Building,
    Large,
}
