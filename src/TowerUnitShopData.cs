using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Vs2 fleet item.
/// </summary>
public interface IVS2FleetItemSlot
{
	VS2GenericSource Get();
	void Take();
	void Put(VS2GenericSource partData);
}
