/*
 * Missile that, on its first collision, flags itself for destruction and applies an engine-tearer
 * buff from its skill to opposing units within aoeRadius. It skips Drone1 units and admits each
 * pick through the filter only once.
 */
using UnityEngine;

public class MissileEngineTearer : Missile
{
    [HideInInspector]
    public SkillEngineTearer skill;
    private AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_DestroySelf) return;

        TargetPick targetPick = TargetPick.From(coll);
        m_DestroySelf = true;

        _MakeEffect(targetPick.point);
    }

    public void _MakeEffect(Vector3 pos)
    {
        EffectManager.CreateHitEffect(hitEffect, m_Faction, pos);

        m_Filter.Clear();
        // The circle is centered on the missile's position, while the hit effect plays at the
        // contact point.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, m_AttackInfo.aoeRadius, Vector2.zero, Mathf.Infinity, LayerManager.GetLayer(m_myUnit).oppUnitMask);
        TargetPick targetPick = TargetPick.none;
        for (int i = 0; i < hits.Length; i++)
        {
            targetPick = TargetPick.From(ref hits[i]);
            if (targetPick)
            {
                Unit t = targetPick.GetOwnUnit();
                if (t.IsTypeUnit(UnitType.Drone1)) continue;

                // The filter is cleared on each call, so one blast buffs a given pick only once.
                if (m_Filter.Test(ref targetPick))
                {
                    Buff.CreateAndAdd<BuffEngineTearer>(t, skill, string.Empty);
                }
            }
        }
    }
}
