/// <summary>
/// Names the kind of unit, either Normal or Drone1.
/// </summary>
public enum UnitType
{
    Normal,
    Drone1,
}
