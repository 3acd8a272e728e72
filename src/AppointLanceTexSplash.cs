/*
 * Extends the scrolling lance with child lances that split off from the point where the main lance
 * hits. Init spawns subCount unmanaged child lances under the same parent and starts them with the
 * same launch data. When the main lance strikes a non-shield target, the children move to the hit
 * point and aim at units found in an aoeRadius circle, and a shared range filter admits each pick
 * only once per attack session. Hitting a shield, or ending the attack, ends every child too.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppointLanceTexSplash : AppointLanceTex
{
    public GameObject subType;
    private int subCount = 6;
    private AttackInfo subAttackInfo;
    private List<AppointLanceTex> subLance = new List<AppointLanceTex>();
    private AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
    private RaycastHit2D[] _hits = new RaycastHit2D[64];

    private string subTypeName;
    public override void New(Model mode, InfoBullet infoBullet, int faction)
    {
        base.New(mode, infoBullet, faction);

        // The sub-lance prefab name and the count come from the bullet parameters. With no
        // subCount entry, no children are spawned.
        subTypeName = infoBullet.param.GetStr("subType", string.Empty);
        subCount = infoBullet.param.GetInt("subCount", 0);
    }

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo)
    {
        base.Init(p, dir, fromUnit, playerId, attackInfo);

        for (int i = 0; i < subCount; i++)
        {
            var go = BulletManager.CreateUnmanaged(subTypeName, fromUnit);
            var sub = go.GetComponent<AppointLanceTex>();
            sub.transform.SetParent(transform.parent);
            sub.transform.localPosition = new Vector3(0, 0, 0);
            sub.transform.localEulerAngles = Vector3.zero;
            sub.Init(p, dir, fromUnit, playerId, attackInfo);
            subLance.Add(sub);
        }
    }

    public override void EndAttack()
    {
        // Children are ended first, then the main lance. Clearing the filter afterwards lets
        // previously struck units be picked again in the next attack.
        foreach (var sub in subLance)
        {
            sub.EndAttack();
        }
        base.EndAttack();
        m_Filter.Clear();
    }

    private static System.Predicate<AppointLanceTex> tx;
    private static System.Action<AppointLanceTex> ty;

    public override bool Attack(Unit t, AttackInfo info)
    {
        m_Info = info;
        // The child attack info is copied from the first attack only, with its fire distance set
        // to the splash radius, and is reused for every later attack.
        if (subAttackInfo == null)
        {
            subAttackInfo = info.Copy();
            subAttackInfo.fireDistance = info.aoeRadius;
        }

        return base.Attack(t, info);
    }

    // 分裂到目标周边
    private void _SubAttack(Vector3 fromPos)
    {
        // Children that are already attacking move to the new hit point and re-aim at their
        // current target.
        foreach (var sub in subLance)
        {
            sub.transform.position = fromPos;
            if (sub.inAttack) sub.transform.up = sub.target.transform.position - fromPos;
        }

        m_Filter.ClearNull();
        var hitCount = Physics2D.CircleCastNonAlloc(fromPos, m_Info.aoeRadius, Vector2.zero, _hits, Mathf.Infinity, LayerManager.GetLayer(target).unitMask);
        TargetPick targetPick = TargetPick.none;
        for (int i = 0; i < hitCount; i++)
        {
            targetPick = TargetPick.From(ref _hits[i]);
            if (targetPick)
            {
                Unit targetUnit = targetPick.GetOwnUnit();
                if (targetUnit.isSpecial) continue;
                if (targetUnit.IsProjectByOtherShield()) continue;

                targetPick.ToShield();

                // Only picks the filter accepts get a child. The first idle child is taken, and
                // the scan stops once every child is busy.
                if (m_Filter.Test(ref targetPick))
                {
                    var sub = subLance.Find((AppointLanceTex l) =>
                    {
                        return !l.inAttack;
                    });
                    if (sub == null) break;

                    // Base units do not re-aim the child, so it keeps its previous direction.
                    if (!targetUnit.isBase)
                        sub.transform.up = (targetUnit.transform.position - fromPos).Z0();

                    sub.Attack(targetUnit, subAttackInfo);
                }
            }
        }
    }

    protected override void _OnAttack(ref TargetPick targetPick)
    {
        base._OnAttack(ref targetPick);

        // A plain unit hit splits the lance around the hit point. A shield hit instead stops all
        // children.
        if (targetPick.shield == null) this._SubAttack(targetPick.point);
        else
        {
            subLance.ForEach(s =>
            {
                s.EndAttack();
            });
        }
    }
}
