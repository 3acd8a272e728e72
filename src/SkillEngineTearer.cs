using System.Xml;
using UnityEngine;

/// <summary>
/// Fires count engine tearer missiles from its caster's line up the lane it is cast on, side by
/// side. Where one bursts, the units around slow by speedDownPercent for the skill's duration.
/// </summary>
public class SkillEngineTearer : Skill
{
	public float speedDownPercent;
	int count;
	AttackInfo attackInfo = new AttackInfo ();
	string flyerTypeName = "EngineTearer";

	protected override void OnStartCast ()
	{
		Vector3 dir = unit.transform.up.Z0 ();
		for (int i = 0; i < count; i++) {
			// 60 apart across the lane, starting from the front of the caster.
			Vector3 p = new Vector3 (VSConst.battleVSmoveChannelPosX [castChannel] + (i - (count - 1) / 2f) * 60f, unit.position.y, 0) + dir * unit.boundRadius;
			MissileEngineTearer missile = (MissileEngineTearer)BulletManager.CreateBullet (flyerTypeName, dir, p, unit, attackInfo.Copy ());
			missile.skill = this;
		}
	}

	protected override void OnInit (XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.Click;
		attackInfo.LoadSkill (skillBaseAttrNode, skillLevelUpAddNode, skillStarUpAddNode, part, level, star, attrCharGain);
		count = CibaXmlUtils.ReadAttrInt (skillBaseAttrNode, "count", 1);
		speedDownPercent = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "speedDownPercent", 0f) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "speedDownPercent", 0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "speedDownPercent", 0f) * star;
		flyerTypeName = CibaXmlUtils.ReadAttrStr (skillBaseAttrNode, "bullet", flyerTypeName);
	}
}
