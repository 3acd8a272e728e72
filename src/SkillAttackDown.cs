using System.Xml;
using UnityEngine;

/// <summary>
/// Sends an ion orb from its caster to the point it is cast at. The orb hurts what it passes over
/// and leaves on each a debuff that lowers its attack by attackDownPercent for the skill's
/// duration.
/// </summary>
public class SkillAttackDown : Skill
{
	public float attackDownPercent;
	AttackInfo attackInfo = new AttackInfo ();
	string flyerTypeName = "Ion";

	protected override void OnStartCast ()
	{
		Vector3 off = (castPosition - unit.position).Z0 ();
		AttackInfo ai = attackInfo.Copy ();
		ai.bulletDistance = off.magnitude;
		BulletManager.CreateBullet (flyerTypeName, off.normalized, unit.position, unit, ai);
	}

	protected override void OnInit (XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.Click;
		attackInfo.LoadSkill (skillBaseAttrNode, skillLevelUpAddNode, skillStarUpAddNode, part, level, star, attrCharGain);
		attackInfo.aoeRadius = castRadius;
		attackDownPercent = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "attackDownPercent", 0f) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "attackDownPercent", 0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "attackDownPercent", 0f) * star;
		flyerTypeName = CibaXmlUtils.ReadAttrStr (skillBaseAttrNode, "bullet", flyerTypeName);
	}
}
