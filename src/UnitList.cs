using System.Collections.Generic;

/// <summary>
/// The registered units of one side.
/// </summary>
public class UnitList : List<Unit>
{
}
