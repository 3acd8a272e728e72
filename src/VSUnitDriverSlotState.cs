/// <summary>
/// A driver slot is locked, open and empty, or holds a driver.
/// </summary>
public enum VSUnitDriverSlotState
{
    Locked,
    Empty,
    Installed,
}
