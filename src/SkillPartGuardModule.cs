/*
 * Passive skill whose initialization ignores all XML nodes and only marks the mode as passive.
 */
using System.Xml;

public class SkillPartGuardModule : Skill
{
	protected override void OnInit(XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.Passive;
	}
}
