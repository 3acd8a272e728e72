using System.Xml;

/// <summary>
/// Puts on its caster, for the skill's duration, a buff that raises its attack by attackAddPercent
/// and heals hpRecoverPercent of its hp.
/// </summary>
public class SkillBossRestoreHp : Skill
{
	public float attackAddPercent;
	public float hpRecoverPercent;

	protected override void OnStartCast ()
	{
		Buff.CreateAndAdd<BuffBossRestoreHp> (unit, this, string.Empty);
	}

	protected override void OnInit (XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.TriggerCast;
		attackAddPercent = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "attackAddPercent", 0f) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "attackAddPercent", 0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "attackAddPercent", 0f) * star;
		hpRecoverPercent = CibaXmlUtils.ReadAttrFloat (skillBaseAttrNode, "hpRecoverPercent", 0f) + CibaXmlUtils.ReadAttrFloat (skillLevelUpAddNode, "hpRecoverPercent", 0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat (skillStarUpAddNode, "hpRecoverPercent", 0f) * star;
	}
}
