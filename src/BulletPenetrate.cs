/*
 * Applies its attack on every collision without setting m_DestroySelf, so the bullet keeps
 * travelling through targets.
 */
using UnityEngine;

public class BulletPenetrate : Bullet
{
    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_DestroySelf) return;

        TargetPick targetPick = TargetPick.From(coll);
        m_AttackInfo.AttackOn(targetPick, transform.position, m_myUnit, hitEffect, m_Faction);
    }
}
