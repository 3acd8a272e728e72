using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Unit state.
/// </summary>
public enum UnitState
{
	/// <summary>
	/// Values run 0 to 3 in declaration order, so reordering changes them.
	/// </summary>
	Borning,
	Valid,
	Dying,
	Free,
}

/// <summary>
/// Custom unit create delegate.
/// </summary>
public delegate CustomUnit VS2CreateCustomUnitDelegate (int customUnitId, int way, float yOffset);

/// <summary>
/// Unit aim target delegate.
/// </summary>
public delegate void UnitAimTargetDelegate (Unit target);
