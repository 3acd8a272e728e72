using System;
using System.Xml;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fires a ring of torpedoes around the unit when cast. attackCount bullets are spread evenly over
/// 360 degrees. In battle, the skill may auto-cast only 3 seconds after init or reinit. The bullet
/// type comes from the definition.
/// </summary>
public class SkillPartTorpedoNormalModule : Skill
{
	private int attackCount;
	private AttackInfo attackInfo = new AttackInfo ();
	private string flyerTypeName = "Torpedo";
	string fpName = "CirclePoint";
	List<Transform> firePoints = new List<Transform> ();
	
	#region implemented abstract members of Skill
	
	protected override void OnEndCast ()
	{
	}
	
	protected override void OnStartCast ()
	{
		// With attackCount 4, stepAngle is 90 and the bullets head at 0, 90, 180 and 270 degrees.
		// Each bullet's distance is scaled by a random 0.8 to 1.2, and its rotate speed by 0.7 to
		// 1.3.
		for (int i = 0; i != firePoints.Count; ++i) {
			float stepAngle = 360f / attackCount;
			for (int j = 0; j != attackCount; ++j) {
				AttackInfo ai = attackInfo.Copy ();
				ai.bulletDistance *= UnityEngine.Random.Range (0.8f, 1.2f);
				ai.bulletRotateSpeed *= UnityEngine.Random.Range (0.7f, 1.3f);
				
				Vector3 dir = CibaDir2D.AngleToDir (stepAngle * j);
				// Each bullet spawns 200 units out along its own direction.
				BulletManager.CreateBullet (flyerTypeName, dir, firePoints [i].position + dir * 200f, unit, ai);
			}
		}
	}
	
	
	
	private IEnumerator _StartCastSkill (float time)
	{
		yield return new WaitForSeconds (time);
		autoCast = true;
	}
	
	/// <summary>
	/// Turns auto-cast off again and restarts the 3 second wait, run on the battle main object's
	/// coroutines.
	/// </summary>
	protected override void OnReinit ()
	{
		autoCast = false;
		if (Common.isInBattle) {
			VS2BattleMain.instance.StartCoroutine (_StartCastSkill (3));
		}
	}
	#endregion
	
	protected override void OnInit (XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.TriggerCast;
		autoCast = false;
		if (Common.isInBattle) {
			VS2BattleMain.instance.StartCoroutine (_StartCastSkill (3));
		}
		
		attackInfo.LoadSkill (skillBaseAttrNode, skillLevelUpAddNode, skillStarUpAddNode, part, level, star, attrCharGain);
		// Level does not change the count: base 3 with star step 1 at star 2 gives 5, before any
		// attribute gain is added.
		attackCount = CibaXmlUtils.ReadAttrInt (skillBaseAttrNode, "count", 0) + CibaXmlUtils.ReadAttrInt (skillStarUpAddNode, "count", 0) * star;
		
		if (attrCharGain != null) {
			attackCount += attrCharGain.GetAttrGainInt ("count", attackCount);
		}
		fpName = CibaXmlUtils.ReadAttrStr (skillBaseAttrNode, "firePoint", fpName);
		flyerTypeName = CibaXmlUtils.ReadAttrStr (skillBaseAttrNode, "bullet", flyerTypeName);
			
			// The unit itself is the only fire point.
			firePoints.Add (unit.transform);
	}
}
