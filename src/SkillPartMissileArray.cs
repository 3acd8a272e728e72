/*
 * Trigger-cast skill that enables auto cast after a 3-second delay in battle. Each cast fires
 * attackCount bullets spread over a 90-degree fan. Every bullet gets its own copy of the loaded
 * attack info, with a randomized distance and rotation speed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SkillPartMissileArray : Skill
{
	int attackCount;
	AttackInfo attackInfo = new AttackInfo();

	private string flyerTypeName = "Missile";
	private string fpName = "CirclePoint";

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		float angleRange = 90f;
		// For example, 4 bullets give a step of 22.5 and a first angle of -(4 / 2) * 22.5 = -45,
		// so the angles are -45, -22.5, 0 and 22.5. With 3 bullets, integer division gives -1 *
		// 30, so the angles are -30, 0 and 30.
		float angleStep = angleRange / attackCount;
		float firstAngle = -attackCount / 2 * angleStep;
		for (int i = 0; i < attackCount; i++)
		{
			// Working on a copy keeps the random scaling from changing the shared template.
			AttackInfo attackInfo = this.attackInfo.Copy();
			attackInfo.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
			attackInfo.bulletRotateSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
			var dir = CibaDir2D.AngleToDir(firstAngle + angleStep * i);
			// Each bullet spawns 1.5 bound radii out from the unit along its direction.
			BulletManager.CreateBullet(flyerTypeName, dir, unit.transform.position + dir * unit.boundRadius * 1.5f, unit, attackInfo);
		}
	}

	System.Collections.IEnumerator _StartCastSkill(float time)
	{
		yield return new WaitForSeconds(time);
		autoCast = true;
	}

	protected override void OnReinit()
	{
		// Reinit turns auto cast off again and restarts the 3-second delay.
		autoCast = false;
		if (Common.isInBattle)
		{
			VS2BattleMain.instance.StartCoroutine(_StartCastSkill(3f));
		}
	}

	protected override void OnInit(XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.TriggerCast;
		autoCast = false;
		if (Common.isInBattle)
		{
			VS2BattleMain.instance.StartCoroutine(_StartCastSkill(3f));
		}

		attackInfo.LoadSkill(skillBaseAttrNode, skillLevelUpAddNode, skillStarUpAddNode, part, level, star, attrCharGain);
		// attackCount is the base plus the per-star add times star, with no level term.
		attackCount = CibaXmlUtils.ReadAttrInt(skillBaseAttrNode, "attackCount", 0) + CibaXmlUtils.ReadAttrInt(skillStarUpAddNode, "attackCount", 0) * star;
		if (attrCharGain != null)
		{
			attackCount += attrCharGain.GetAttrGainInt("attackCount", attackCount);
		}

		fpName = CibaXmlUtils.ReadAttrStr(skillBaseAttrNode, "firePoint", fpName);
		flyerTypeName = CibaXmlUtils.ReadAttrStr(skillBaseAttrNode, "bullet", flyerTypeName);
	}
}
