/*
 * Describes one part, with XML attributes for its id, name, level, star, quality and value rate,
 * plus characteristic and skill lists; installOn, sub and type are kept out of XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using com.ciba.utility;

namespace com.ciba.player
{
[XmlTypeAttribute("PartData")]
public class PartData
{
	[XmlAttribute]
	public int id;
	[XmlAttribute]
	public string name;
	[XmlAttribute]
	public string agentName;
	[XmlAttribute]
	public int level;
	[XmlAttribute]
	public int star;
	[XmlAttribute]
	public int quality;
	[XmlAttribute]
	public float valueRate;

	/// <summary>
	/// 装着されているエージェントID
	/// </summary>
	[XmlIgnore]
	public int installOn;
	[XmlIgnore]
	public PartSub sub;
	[XmlIgnore]
	public PartType type;

	[XmlElementAttribute("Characteristic")]
	public List<Characteristic> charList = new List<Characteristic>();

	[XmlElementAttribute("Skill")]
	public List<SkillData> skillList = new List<SkillData>();

	public PartData ()
	{
	}

	/// <summary>
	/// Builds an unplaced copy: id and installOn reset to 0, and sub and type are recomputed from
	/// name through PartDefine. Both lists are copied into new list objects, so adding to or
	/// removing from the copy's lists leaves the original's lists unchanged.
	/// </summary>
	public PartData Clone()
	{
		var p = new PartData ();
		p.id = 0;
        p.name = name;
		p.agentName = agentName;
        p.level = level;
        p.star = star;
        p.quality = quality;
        p.installOn = 0;
        p.sub = PartDefine.GetSub(name);
        p.type = PartDefine.GetType(name) ;
        p.valueRate = valueRate;
        p.charList = new List<Characteristic>(this.charList);
        p.skillList = new List<SkillData>(this.skillList);
        return p;
	}

}
}
