/*
 * Fires bullets from the unit's fire points, which are direct children whose names start with the
 * firePoint attribute. When duration is under 0.001, all points fire at once. Otherwise coroutines
 * on the battle main object stagger the shots across duration, either evenly or at random times.
 * OnInit loads the attack values and fire points. In battle, it allows auto-cast only after delay
 * seconds, which defaults to 3. OnReinit restarts that wait.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillStone : Skill
{
	public float radius;

	private int attackCount, circleCount;
	private float delay;
	private bool angleDiff, randomTime;
	private AttackInfo attackInfo = new AttackInfo ();
	private string flyerTypeName = "Stone1";

	private List<Transform> firePoints = new List<Transform> ();

	#region implemented abstract members of Skill
	
	protected override void OnEndCast ()
	{

	}

    protected override void OnStartCast()
    {
        // With no firePoint attribute, or no child matching it, a cast fires nothing.
        if (firePoints.Count == 0) return;

        if (duration < 0.001f)
        {
            for (int i = 0; i != firePoints.Count; ++i)
            {

                AttackInfo ai = attackInfo.Copy();
                Vector3 pt = firePoints[i].position;

                ai.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
                var rotate = ai.bulletRotateSpeed * 1.2f;
                // With angleDiff, rotate speed steps down from 1.2 times its value. A speed of 100
                // over 4 points gives 120, 110, 100 and 90.
                var rotateDiff = -ai.bulletRotateSpeed * 0.4f / firePoints.Count;
                if (angleDiff)
                {
                    ai.bulletRotateSpeed = rotate + rotateDiff * i;
                }
                BulletManager.CreateBullet(flyerTypeName, firePoints[i].up, pt, unit, ai);

            }
        }
        else
        {
            // The first point fires at 0 and the last at duration. 5 s over 6 points puts shots 1
            // s apart; a single point fires at 0.
            float time = firePoints.Count > 1 ? duration / (firePoints.Count - 1) : 0f;
            for (int i = 0; i != firePoints.Count; ++i)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateOneMissiles(time, i));
            }
        }
    }

    private IEnumerator _CreateOneMissiles(float time, int idx)
    {
        // The attack values are copied before the wait, and the fire point's position is read
        // after it.
        AttackInfo ai = attackInfo.Copy();

        if (randomTime)
        {
            // A random start in [0, duration] replaces the even schedule, so shots may bunch
            // together.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, duration));
        }
        else
        {
            yield return new WaitForSeconds(time * idx);
        }

        // If the unit is destroyed during the wait, this shot is dropped.
        if(!unit)
        {
            yield break;
        }

        Vector3 pt = firePoints[idx].position;
        ai.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
        var rotate = ai.bulletRotateSpeed * 1.2f;
        // The staggered path uses half the step of the instant path: 100 over 4 points gives 120,
        // 115, 110 and 105.
        var rotateDiff = -ai.bulletRotateSpeed * 0.2f / firePoints.Count;
        if (angleDiff)
        {
            ai.bulletRotateSpeed = rotate + rotateDiff * idx;
        }
        BulletManager.CreateBullet(flyerTypeName, firePoints[idx].up, pt, unit, ai);
    }

    private IEnumerator _StartCastSkill (float time)
	{
		yield return new WaitForSeconds (time);
		autoCast = true;
	}
	
	protected override void OnReinit ()
	{
		autoCast = false;
		if (Common.isInBattle) {
			VS2BattleMain.instance.StartCoroutine (_StartCastSkill (delay));
		}
	}
	#endregion

	protected override void OnInit (XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.TriggerCast;
		autoCast = false;
		attackInfo.LoadSkill (skillBaseAttrNode, skillLevelUpAddNode, skillStarUpAddNode, part, level, star, attrCharGain);
		
		flyerTypeName = CibaXmlUtils.ReadAttrStr (skillBaseAttrNode, "bullet", flyerTypeName);
		
		angleDiff = CibaXmlUtils.ReadAttrBool (skillBaseAttrNode, "angleDiff", angleDiff);
		randomTime = CibaXmlUtils.ReadAttrBool (skillBaseAttrNode, "randomTime", randomTime);
		
		delay = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "delay", 3);
		
		string firePointName = CibaXmlUtils.ReadAttrStr (skillBaseAttrNode, "firePoint", string.Empty);
		if (firePointName != string.Empty) {
			for (int i = 0; i != unit.transform.childCount; ++i) {
                var pt = unit.transform.GetChild(i);
				// Only direct children are checked, and every name with the prefix matches, in
				// child order.
				if (pt.name.StartsWith (firePointName)) {
					firePoints.Add (unit.transform.GetChild (i));
				}
			}
		}
		
		if (Common.isInBattle) {
			VS2BattleMain.instance.StartCoroutine (_StartCastSkill (delay));
		}
	}
}
