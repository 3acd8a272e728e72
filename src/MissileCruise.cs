/*
 * Cruise missile that weaves before it strikes. While cruising, it flies at normal speed toward
 * waypoints 300–400 units ahead, each turned 20–40 degrees off the target direction, with the side
 * alternating on every pick to make a zigzag. After a 1.5 s delay, once a valid target is within
 * 500 units, it switches to attack state for good, at triple speed and four times the turn rate.
 * Both modes use up range, and running out or colliding triggers the AOE.
 */
using UnityEngine;

public class MissileCruise : MissileAOE
{
    private Vector3 randomTarget;
    private bool attackState;
    private Drone2Effect effect;
    private float delay = 1.5f;
    private float delayTimer = 1.5f;
    private int random = 1;

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        // This is set before base Init so the guidance type is already in place when Init runs.
        missileType = MissileType.GuideAuto;
        base.Init(p, dir, fromUnit, playerId, info);

        delayTimer = delay;
        random = Random.Range(0, 2) == 0 ? -1 : 1;
        _SetNewRandomTarget();
        attackState = false;

        // effect is fetched in New and used here without a null check, so the prefab needs a
        // Drone2Effect child.
        effect.SetDurationSlow();
    }

    public override void New(Model model, InfoBullet infoBullet, int faction)
    {
        base.New(model, infoBullet, faction);
        effect = GetComponentInChildren<Drone2Effect>();
        if (effect != null)
            effect.SetColorFast(Common.factions[faction].focusColor);
    }

    private void _SetNewRandomTarget()
    {
        Vector3 preDir;
        // With no usable target, or with a very large one, the zigzag follows the current heading.
        if (m_Dest == null || m_Dest.isVeryLarge) preDir = transform.up;
        else
        {
            preDir = (m_Dest.position - transform.position);
            preDir.z = 0;
            preDir.Normalize();
        }

        // For example, random = -1 with 30 degrees tilts the heading one way, and the next call
        // flips to the other side.
        Quaternion q = Quaternion.AngleAxis(random * Random.Range(20f, 40f), Vector3.back);
        preDir = q * preDir;

        randomTarget = (transform.position + preDir * Random.Range(300f, 400f));
        randomTarget.z = 0;

        random = -random;
    }

    protected override void Update()
    {
        // A lost target is re-acquired each frame and the waypoint is redrawn toward it.
        if (m_Dest == null || !m_Dest.isValid)
        {
            _FindDest();
            _SetNewRandomTarget();
        }

        if (!attackState)
        {
            if (delayTimer > 0)
            {
                delayTimer -= Time.deltaTime;
            }
            else
            {
                if (m_Dest != null && m_Dest.isValid)
                {
                    if (CibaDir2D.DistanceLessThan(m_Dest.position, transform.position, 500f))
                    {
                        attackState = true;
                        effect.SetDurationFast();
                    }
                }
            }
        }

        if (!attackState)
        {
            Vector3 toDir = randomTarget - transform.position;
            toDir.z = 0;
            float moveDistance = Time.deltaTime * speed;

            // A new waypoint is drawn once the current one is behind the heading or within 5
            // units.
            if (Vector3.Dot(transform.up, toDir) <= 0 || toDir.sqrMagnitude < 25f)
            {
                _SetNewRandomTarget();
            }

            CibaDir2D.RotateToDir(toDir, transform, rotateSpeed);

            m_Direction = transform.up;
            m_Direction.z = 0;

            transform.position += m_Direction * moveDistance;

            m_LeftDistance -= moveDistance;
        }
        else
        {
            float moveDistance = Time.deltaTime * speed * 3f;

            Vector3 toDir;
            if (m_Dest != null && m_Dest.isValid)
            {
                toDir = m_Dest.position + m_LargeDestOffset - transform.position;
            }
            else
            {
                toDir = transform.up;
            }
            toDir.z = 0;

            CibaDir2D.RotateToDir(toDir, transform, rotateSpeed * 4f);

            m_Direction = transform.up;
            m_Direction.z = 0;

            transform.position += m_Direction * moveDistance;

            m_LeftDistance -= moveDistance;
        }

        if (m_LeftDistance < 0 || m_DestroySelf)
        {
            _SelfDestory();
        }
    }
}
