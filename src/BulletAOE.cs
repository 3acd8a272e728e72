using UnityEngine;

/// <summary>
/// A blast: on firing it hits every enemy within the attack's aoeRadius once, shields first, and
/// shows for a moment before it returns to the pool.
/// </summary>
public class BulletAOE : Bullet
{
    const float showTime = 0.3f;

    float _timer;
    AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.Init(p, dir, fromUnit, playerId, info);
        _timer = showTime;
        transform.localScale = new Vector3(info.aoeRadius * 2f, info.aoeRadius * 2f, 1f);

        m_Filter.Clear();
        RaycastHit2D[] hits = Physics2D.CircleCastAll(p, info.aoeRadius, Vector2.zero, Mathf.Infinity, LayerManager.GetLayer(playerId).oppUnitMask);
        for (int i = 0; i < hits.Length; i++)
        {
            TargetPick targetPick = TargetPick.From(ref hits[i]);
            if (!targetPick || targetPick.GetOwnUnit().isSpecial) continue;
            targetPick.ToShield();
            if (m_Filter.Test(ref targetPick))
            {
                info.AttackOn(targetPick, p, fromUnit, hitEffect, m_Faction);
            }
        }
    }

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
    }

    protected override void Update()
    {
        if (Common.pause) return;

        _timer -= Time.deltaTime;
        if (_timer <= 0f)
        {
            _SelfDestory();
        }
    }
}
