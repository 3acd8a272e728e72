/*
 * A passive skill that, on its first cast, adds a BuffRangerModule to its unit, carrying a speed
 * bonus scaled by level and star.
 */
using System.Xml;
using UnityEngine;

public class SkillPartRangerModule : Skill
{
	public float speedAdd;
	BuffRangerModule buff;
	protected override void OnStartCast ()
	{
		Buff.CreateAndAdd<BuffRangerModule> (unit, this, string.Empty);
	}
	
	protected override void OnInit (System.Xml.XmlElement skillNode, System.Xml.XmlElement skillBaseAttrNode, System.Xml.XmlElement skillLevelUpAddNode, System.Xml.XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.Passive;
		
		// Base plus level and star increments: base 10, level step 2 at level 3, star step 1 at
		// star 2 gives 10 + 4 + 2 = 16.
		speedAdd = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "speedAdd", 0f) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "speedAddLevelUp", 0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "speedAddLevelUp", 0f) * star;
	}
}
