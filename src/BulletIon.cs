/*
 * Drives an ion ball that flies to a destination, hovers there, then collapses into an AOE
 * explosion. Update uses one timer for two phases. Before arrival, the ball grows from 0.2 of the
 * aoe radius over 0.5 s, spins at -180 deg/s and steers toward the destination. After arrival, it
 * pulses for 2 s, then over 1.15 s shrinks to half radius, turns opaque and ramps its damage, and
 * finally spawns the AOE and returns itself to the pool. In both phases it hits everything inside
 * its current radius every dsc seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class BulletIon : Bullet
{
    protected AttackInfo m_Info;
    protected float m_Angle;
    private Vector3 m_DestPos;
    private bool m_Arrive = false;
    private float m_Timer = 0;
    protected float m_DestroyTimer = 0;
    public string aoeName = "AOE";
    protected AttackInfo m_AOEInfo = new AttackInfo();
    private AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
    private RaycastHit2D[] _hits = new RaycastHit2D[96];
    private float m_AttackCDTimer = 0f;

    private SpriteRenderer sprite;
    private const float startRadiusScale = 0.2f;
    private int baseAttack = 0;

    private SkillAttackDown skillAttackDown;
    private Color orignColor;

    public override void New(Model model, InfoBullet infoBullet, int faction)
    {
        base.New(model, infoBullet, faction);
        sprite = GetComponent<SpriteRenderer>();
        orignColor = sprite.color;
    }

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.Init(p, dir, fromUnit, playerId, info);
        m_Info = info.Copy();

        // The final explosion uses a copy with 1.5x radius and double attack. For example, attack
        // 10 and radius 100 become 20 damage over radius 150.
        m_AOEInfo = m_Info.Copy();
        // The collapse-phase ramp scales from this saved value, so repeated ramp steps do not
        // compound.
        baseAttack = m_Info.attack;

        m_AOEInfo.aoeEffect = aoeName;
        m_AOEInfo.aoeRadius *= 1.5f;
        m_AOEInfo.attack *= 2;

        // The cast assumes the owner has an AttackDown skill, because its name is read on every
        // hit.
        skillAttackDown = (SkillAttackDown)fromUnit.skillList.Get("AttackDown");

        m_Angle = m_Direction.DirToAngle();

        // A locked target fixes the destination at its current position. Otherwise the ball lands
        // at bulletDistance along dir, randomized by ±5%.
        if ((bool)info.targetLocked)
        {
            m_DestPos = info.targetLocked.position;
        }
        else
        {
            m_DestPos = p + m_Info.bulletDistance * Random.Range(0.95f, 1.05f) * dir;
        }

        transform.localScale = new Vector3(startRadiusScale * info.aoeRadius, startRadiusScale * info.aoeRadius, 1);
        // The first damage tick comes one dsc after launch, not immediately.
        m_AttackCDTimer = m_Info.dsc;

        m_Timer = 0;
        m_Arrive = false;

        VSAudioPlayer.Play(VSAudio.FireIon);
    }

    protected override void _SelfDestory()
    {
        BulletManager.Free(gameObject);
    }

    void Update()
    {
        if (Common.pause) return;

        if (m_DestroySelf) return;
        m_Timer += Time.deltaTime;

        if (m_Arrive && m_Timer < 2f + 1.15f && m_Timer > 2f)
        {
            // Damage rises in 0.5 s steps. LifeIndex is 1 from 2.0 to 2.5 s, 2 up to 3.0 s and 3
            // after that, so a base of 10 becomes 15, 20, then 25.
            int LifeIndex = Mathf.CeilToInt((m_Timer - 2) / 0.5f);
            m_Info.attack = Mathf.CeilToInt(baseAttack * (1 + 0.5f * LifeIndex));
        } 

        float radius = 0;

        if (m_Arrive)
        {
            if (m_Timer < 2f + 1.15f)
            {
                if (m_Timer > 2f)
                {
                    float absTimer = m_Timer - 2f;
                    float scale = absTimer / 1.15f;
                    // The damage radius shrinks linearly from full to half over 1.15 s. Meanwhile
                    // the visual scale wobbles up to 7.5% larger on a 0.2 s cycle.
                    radius = m_Info.aoeRadius * Mathf.Lerp(1f, 0.5f, scale);

                    scale = Mathf.PingPong(m_Timer - 0.5f, 0.1f) / 0.1f;

                    float orignRadius = radius * (1f + 0.075f * scale);
                    transform.localScale = new Vector3(orignRadius, orignRadius, 1);
                }
                else
                {
                    radius = m_Info.aoeRadius;

                    // While hovering, the scale dips by at most 5% over a 0.5 s round trip.
                    float scale = 1f - 0.05f * Mathf.PingPong(m_Timer - 0.5f, 0.25f) / 0.25f;
                    float orignRadius = radius * scale;
                    transform.localScale = new Vector3(orignRadius, orignRadius, 1);
                }
            }
        }
        else
        {
            if (m_Timer < 0.5f)
            {
                // At launch the radius grows from 20% to full over the first half second. The same
                // radius sets the damage circle.
                float scale = m_Timer / 0.5f;
                radius = m_Info.aoeRadius * Mathf.Lerp(startRadiusScale, 1, scale);
                transform.localScale = new Vector3(radius, radius, 1);
            }
            else
            {
                radius = m_Info.aoeRadius;

                float scale = 1f - 0.05f * Mathf.PingPong(m_Timer - 0.5f, 0.25f) / 0.25f;
                float orignRadius = radius * scale;
                transform.localScale = new Vector3(orignRadius, orignRadius, 1);
            }

        }

        if (m_Arrive)
        {
            if (m_Timer < 2f + 1.15f)
            {
                if (m_Timer > 2f)
                {
                    float absTimer = m_Timer - 2f;
                    float scale = absTimer / 1.15f;

                    // Alpha climbs from the sprite's original alpha to fully opaque as the ball
                    // collapses.
                    float alpha = Mathf.Lerp(orignColor.a, 1f, scale);
                    sprite.color = sprite.color.Alpha(alpha);
                }
                else
                {
                    // Alpha dips to 80% of the original over a 2 s round trip.
                    float scale = 1f - 1 * startRadiusScale * Mathf.PingPong(m_Timer - 0.5f, 1f);
                    float alpha = scale * orignColor.a;
                    sprite.color = sprite.color.Alpha(alpha);
                }
            }
        }
        else
        {
            if (m_Timer < 0.5f)
            {
                float scale = m_Timer / 0.5f;
                float alpha = Mathf.Lerp(0.5f, 1f, scale) * orignColor.a;
                sprite.color = sprite.color.Alpha(alpha);
            }
            else
            {
                float scale = 1f - 1 * startRadiusScale * Mathf.PingPong(m_Timer - 0.5f, 1f);
                float alpha = scale * orignColor.a;
                sprite.color = sprite.color.Alpha(alpha);
            }
        }

        if (m_Arrive) { } // do nothing
        else
        {
            Vector3 toDir = m_DestPos - transform.position;
            toDir.z = 0;
            // Arrival counts when the destination is behind the heading, or within a tenth of a
            // second of travel. For example, speed 500 means within 50 units.
            if (Vector3.Dot(toDir, m_Direction) <= 0f || (transform.position - m_DestPos).sqrMagnitude < speed * speed * 0.1f * 0.1f) // 到达或越过目的地
            {
                // Flight lasts at least 1 s, and the ball holds still if it is close before then.
                // The timer restarts at arrival, so the hover phase begins at zero.
                if (m_Timer > 1f)
                {
                    m_Arrive = true;
                    m_Timer = 0;
                }
            }
            else
            {
                CibaDir2D.RotateToDir(toDir, ref m_Angle, rotateSpeed);
                m_Direction = m_Angle.AngleToDir();
                m_Direction.z = 0;

                float moveDistance = Time.deltaTime * speed;
                transform.position += m_Direction * moveDistance;
            }
        }

        if (m_Arrive)
        {
            if (m_Timer < 2f + 1.15f)
            {
                // Spin speed ramps from 0 toward about 90 deg/s during the hover and collapse,
                // measured against the 3.15 s total.
                float value = m_Timer / 3.15f;
                float dset = Mathf.Lerp(0, 90f, value);
                
                transform.Rotate(new Vector3(0, 0, dset * Time.deltaTime));
            }
        }
        else
        {
            float dset = -180f;
            transform.Rotate(new Vector3(0, 0, dset * Time.deltaTime));
        }

        if (m_Arrive && m_Timer > 2f + 1.15f)
        {
            // Setting m_DestroySelf makes later Update calls return at once.
            m_DestroySelf = true;
            BulletManager.CreateAOE(aoeName, transform.position, m_AOEInfo, m_myUnit, m_Faction, m_PlayerId);
            BulletManager.Free(gameObject);
        }
        else
        {
            // Frame time is subtracted and dsc is added back, so leftover time carries into the
            // next interval instead of being lost.
            m_AttackCDTimer -= Time.deltaTime;
            if (m_AttackCDTimer < 0)
            {
                m_AttackCDTimer += m_Info.dsc;
                _TakeAttack(transform.position, radius);
            }
        }
    }

    private void _TakeAttack(Vector3 pos, float r)
    {
        // The filter is cleared on each tick, so a unit can be hit on every tick but only once
        // within a tick.
        m_Filter.Clear();
        var hitCount = Physics2D.CircleCastNonAlloc(pos, r, Vector2.zero, _hits, Mathf.Infinity, LayerManager.GetLayer(m_myUnit).oppUnitMask);
        TargetPick targetPick = TargetPick.none;
        // The first pass hits shield picks only. The second pass hits units without a shield pick
        // and skips those covered by another shield, so shields go through the filter first.
        for (int i = 0; i < hitCount; i++)
        {
            targetPick = TargetPick.From(ref _hits[i]);
            targetPick.ToShield();

            if (targetPick.shield != null)
            {
                if (m_Filter.Test(ref targetPick))
                {
                    m_Info.AttackOn(targetPick, transform.position, m_myUnit, "NONE", m_Faction);
                    Unit t = targetPick.GetOwnUnit();
                    // The debuff is added only when the target lacks it, so repeated ticks do not
                    // stack it.
                    if (t.buffList.Get(skillAttackDown.name) == null)
                    {
                        Buff.CreateAndAdd(t, skillAttackDown);
                    }
                }
            }
        }

        for (int i = 0; i < hitCount; i++)
        {
            targetPick = TargetPick.From(ref _hits[i]);
            targetPick.ToShield();

            if (targetPick.shield != null) continue;

            if (targetPick)
            {
                Unit t = targetPick.GetOwnUnit();
                if (t.IsProjectByOtherShield()) continue;

                if (m_Filter.Test(ref targetPick))
                {
                    m_Info.AttackOn(targetPick, transform.position, m_myUnit, "NONE", m_Faction);
                    if (t.buffList.Get(skillAttackDown.name) == null)
                    {
                        Buff.CreateAndAdd(t, skillAttackDown);
                    }
                }
            }
        }
    }
}
