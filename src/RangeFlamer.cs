/*
 * Init(Unit) binds the flamer to its unit, tints it in the faction colour and leaves it switched
 * off. Attack switches it on and zeroes the timer, so Update fires a burst on the very next frame
 * and then one every dsc seconds. Each burst clears _hitSome and sets it again only if a target
 * was struck, so IsAttacking goes false after a burst that finds nobody. Update does nothing while
 * the game is paused or the owning unit is no longer valid.
 */
using UnityEngine;

/// <summary>
/// A flame thrower: while it attacks it hits every enemy within the attack's reach and arc ahead of
/// it, shields first, every dsc seconds. It counts as attacking while its last burst found someone.
/// </summary>
public class RangeFlamer : MonoBehaviour, IBullet
{
    /// <summary>
    /// ChangeFlame multiplies every component of the scale captured in New, so a scale of (1,1,1)
    /// becomes (1.5,1.5,1.5); ReChangeFlame restores it.
    /// </summary>
    const float superScale = 1.5f;

    protected AttackInfo m_Info;
    protected Unit m_myUnit;
    protected int m_Faction;
    protected string hitEffect = string.Empty;

    bool _attacking;
    bool _hitSome;
    float _attackTimer;
    Vector3 _scale = Vector3.one;
    AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();

    public void New(Model model, InfoBullet infoBullet, int faction)
    {
        m_Faction = faction;
        hitEffect = infoBullet.param.GetStr("hitEffect", hitEffect);
        // The scale is captured once here, so repeated ChangeFlame calls do not compound.
        _scale = transform.localScale;
    }

    public void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        m_myUnit = fromUnit;
        m_Info = info;
        gameObject.layer = LayerManager.GetLayer(playerId).bulletLayer;
    }

    public void Init(Unit unit)
    {
        Init(transform.position, transform.up, unit, unit.playerId, null);
        SetColor(Common.factions[unit.faction].mainColor);
        EndAttack();
    }

    public void SetColor(Color color)
    {
        foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
        {
            r.color = CibaColor.Alpha(color, r.color.a);
        }
    }

    /// <summary>
    /// The larger flame of super mode.
    /// </summary>
    public void ChangeFlame()
    {
        transform.localScale = _scale * superScale;
    }

    public void ReChangeFlame()
    {
        transform.localScale = _scale;
    }

    public bool IsAttacking()
    {
        return _attacking && _hitSome;
    }

    public void Attack(AttackInfo info)
    {
        m_Info = info;
        _attacking = true;
        // Starting true makes IsAttacking report true until the first burst has looked for
        // targets.
        _hitSome = true;
        _attackTimer = 0f;
        gameObject.SetActive(true);
    }

    public void EndAttack()
    {
        _attacking = false;
        gameObject.SetActive(false);
    }

    void _Burst()
    {
        _hitSome = false;
        m_Filter.Clear();
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, m_Info.fireDistance, Vector2.zero, Mathf.Infinity, LayerManager.GetLayer(m_myUnit).oppUnitMask);
        float heading = transform.up.DirToAngle();
        for (int i = 0; i < hits.Length; i++)
        {
            TargetPick targetPick = TargetPick.From(ref hits[i]);
            if (!targetPick) continue;
            // The arc is split evenly about the heading; an attackArc of 60 accepts points up to
            // 30 degrees either side.
            if (CibaDir2D.Angle((hits[i].point - (Vector2)transform.position), heading) > m_Info.attackArc / 2f) continue;
            // Redirect the hit to the unit's shield while that shield is up; a downed shield is
            // dropped in favour of the hull.
            targetPick.ToShield();
            // The filter is cleared at the start of every burst, and only picks that pass it are
            // hit.
            if (m_Filter.Test(ref targetPick))
            {
                _hitSome = true;
                m_Info.AttackOn(targetPick, transform.position, m_myUnit, hitEffect, m_Faction);
            }
        }
    }

    void Update()
    {
        if (Common.pause || !_attacking || m_myUnit == null || !m_myUnit.isValid)
        {
            return;
        }
        _attackTimer -= Time.deltaTime;
        if (_attackTimer <= 0f)
        {
            _attackTimer += m_Info.dsc;
            _Burst();
        }
    }
}
