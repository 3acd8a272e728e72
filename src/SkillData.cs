using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Fields serialize as XML attributes of a SkillData element, so the field names must match the
/// data.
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
