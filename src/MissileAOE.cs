/*
 * Missile that ends in an area effect. It stores the aoe effect name from the attack info, and any
 * collision only flags it for destruction. _SelfDestory then spawns the AOE at its current
 * position with the missile's attack info and returns it to the pool.
 */
using UnityEngine;

public class MissileAOE : Missile
{
    protected string aoeEffect;

    public override void New(Model model, InfoBullet infoBullet, int faction)
    {
        base.New(model, infoBullet, faction);

        m_Flame.AddEffect(transform, faction);
    }

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.Init(p, dir, fromUnit, playerId, info);
        aoeEffect = info.aoeEffect;
    }

    protected override void _SelfDestory()
    {
        BulletManager.CreateAOE(aoeEffect, transform.position, m_AttackInfo, m_myUnit, m_Faction, m_PlayerId);
        BulletManager.Free(gameObject);
    }

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_DestroySelf) return;
        m_DestroySelf = true;
    }
}
