/*
 * Heals the unit in small steps while the skill's cast is active, spreading a share of its maximum
 * hp over the cast's duration.
 */
using System.Xml;
using UnityEngine;

public class SkillPartRestoreHpModule : Skill
{
	public float hpRecoverPercent;
	private float totalRecover;
	private float _duration;
	public float timer = 1.0f;
	
	protected override void OnEndCast ()
	{
	}
	
	protected override void OnStartCast ()
	{
		// The total is fixed at cast start: hp 1000 at 10 percent gives 100.
		totalRecover = unit.hp * hpRecoverPercent / 100f;
		_duration = duration;
	}
	
	public override void OnUpdate ()
	{
		_Restore ();
		timer -= Time.deltaTime;
		base.OnUpdate ();
	}
	
	protected void _Restore ()
	{
		if (GetSkillState () == SkillState.CastActivity) {
			// The timer starts at 1 and falls each frame, so a step lands about every 0.05 s,
			// about 20 per second. Over duration seconds, 20 × duration steps add up to
			// totalRecover. With 100 over 5 s, each step is 100 / 100 = 1. The int cast drops any
			// fraction.
			if (timer < 0.95) {
				unit.curHp += (int)(totalRecover / (_duration * 20));
				timer = 1.0f;
			}
			if (unit.curHp > unit.hp) {
				unit.curHp = unit.hp;
			}
		}
	}
	
	protected override void OnInit (System.Xml.XmlElement skillNode, System.Xml.XmlElement skillBaseAttrNode, System.Xml.XmlElement skillLevelUpAddNode, System.Xml.XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.TriggerCast;
		hpRecoverPercent = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "hpRecoverPercent", 0f) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "hpRecoverPercent", 0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "hpRecoverPercent", 0f) * star;
	}
}
