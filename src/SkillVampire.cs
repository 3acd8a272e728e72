using System.Xml;
using UnityEngine;

/// <summary>
/// A passive skill that, on its first cast, adds a BuffVampire to its unit with a percentage scaled
/// by level and star.
/// </summary>
public class SkillVampire : Skill
{
	public float hpVampirePercent = 5f;

	protected override void OnStartCast ()
	{
		Buff.CreateAndAdd<BuffVampire> (unit, this, string.Empty);
	}
	
	protected override void OnInit (System.Xml.XmlElement skillNode, System.Xml.XmlElement skillBaseAttrNode, System.Xml.XmlElement skillLevelUpAddNode, System.Xml.XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.Passive;
		
		// The OnInit default of 0 replaces the field's 5. Base 5, level step 1 at level 3 and star
		// step 2 at star 1 give 5 + 2 + 2 = 9.
		hpVampirePercent = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "hpVampirePercent", 0) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "hpVampirePercent", 0) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "hpVampirePercent", 0) * star;
	}
}
