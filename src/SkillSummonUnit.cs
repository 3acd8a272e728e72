using System.Xml;
using UnityEngine;

/// <summary>
/// A skill that summons count units of its unit kind beside its caster, into the caster's lane
/// (the centre lane for a base) or, cast on a lane, into that lane; summoning casts it. A summoned
/// unit's controller keeps its summoner.
/// </summary>
public class SkillSummonUnit : Skill
{
    string unitName = string.Empty;
    int count;

    public void Summon()
    {
        Cast();
    }

    protected override void OnStartCast()
    {
        VSUnitAI ai = unit.GetComponent<VSUnitAI>();
        int chl = ai != null ? ai.channel : 1;
        Vector3 origin = unit.position;
        if (castType == CastType.Unit)
        {
            // A lane skill summons level with its caster in the lane it is cast on.
            chl = castChannel;
            origin.x = VSConst.battleVSmoveChannelPosX[chl];
        }
        for (int i = 0; i < count; i++)
        {
            // 120 apart, on both sides of the caster.
            Vector3 position = origin + new Vector3((i - (count - 1) / 2f) * 120f, 0f, 0f);
            VS2BattleMain.instance.CreateUnitSummoned(unit.playerId, ai as VSUnitAI_Summoner, new VSPlayerUnitInfo { name = unitName, level = level, star = star }, chl, position);
        }
    }

    protected override void OnInit(XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
    {
        mode = SkillMode.TriggerCast;
        unitName = CibaXmlUtils.ReadAttrStr(skillBaseAttrNode, "unit", unitName);
        count = CibaXmlUtils.ReadAttrInt(skillBaseAttrNode, "count", 1);
    }
}
