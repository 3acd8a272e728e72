using UnityEngine;

/// <summary>
/// A shot that steers toward its target at rotateSpeed degrees a second. A guided one looks for the
/// nearest enemy when it has none. Very large targets are aimed at a point inside them.
/// </summary>
public class Missile : Bullet
{
    protected MissileType missileType = MissileType.Normal;
    protected Unit m_Dest;
    protected Vector3 m_LargeDestOffset;
    protected FlameCtrl m_Flame = new FlameCtrl();

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.Init(p, dir, fromUnit, playerId, info);
        m_Dest = info.targetLocked;
        if (m_Dest == null && missileType == MissileType.GuideAuto)
        {
            _FindDest();
        }
        _SetDestOffset();
    }

    void _SetDestOffset()
    {
        m_LargeDestOffset = m_Dest != null && m_Dest.isVeryLarge ? (Vector3)(Random.insideUnitCircle * m_Dest.boundRadius * 0.6f) : Vector3.zero;
    }

    /// <summary>
    /// Takes the nearest living enemy within the distance left.
    /// </summary>
    protected void _FindDest()
    {
        m_Dest = null;
        float best = m_LeftDistance * m_LeftDistance;
        foreach (Unit u in UnitManager.GetUnits(1 - m_PlayerId))
        {
            float d = (u.position - transform.position).sqrMagnitude;
            if (u.isValid && d < best)
            {
                best = d;
                m_Dest = u;
            }
        }
        _SetDestOffset();
    }

    protected override void _Steer()
    {
        if (m_Dest != null && m_Dest.isValid)
        {
            Vector3 toDir = (m_Dest.position + m_LargeDestOffset - transform.position).Z0();
            CibaDir2D.RotateToDir(toDir, transform, rotateSpeed);
            m_Direction = transform.up.Z0();
        }
        else if (missileType == MissileType.GuideAuto)
        {
            _FindDest();
        }
    }
}
