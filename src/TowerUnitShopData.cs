/*
 * Types for skill entries read from XML, and the slot and level contracts that parts and fleet
 * items share.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Serialized as an XML element named SkillData, with its three fields as attributes.
/// </summary>
[XmlTypeAttribute ("SkillData")]
public struct SkillData
{
	[XmlAttributeAttribute]
	public string name;
	
	[XmlAttributeAttribute]
	public int levelAdd;

	[XmlAttributeAttribute]
	public int starAdd;
}

/// <summary>
/// Vs2 fleet item.
/// </summary>
public interface IVS2FleetItemSlot
{
	VS2GenericSource Get();
	void Take();
	void Put(VS2GenericSource partData);
}

public interface IPartSlot
{
	PartData Get ();
	
	void Take ();
	
	void Put (PartData partData);
}

public interface IPartLevel
{
	int star { get; }
	int level { get; }
	Part part { get; }
}

public enum UnitClass
{
	Simple,
	Custom,
}
