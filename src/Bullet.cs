using UnityEngine;

/// <summary>
/// A shot that flies straight at its speed until it hits an enemy, which takes the attack, or has
/// gone its distance. It then returns to BulletManager's pool.
/// </summary>
public class Bullet : MonoBehaviour, IBullet
{
    [HideInInspector]
    public float speed;

    [HideInInspector]
    public float distance;

    [HideInInspector]
    public string hitEffect = string.Empty;

    /// <summary>
    /// Degrees a second a steering shot turns.
    /// </summary>
    [HideInInspector]
    public float rotateSpeed;

    protected int m_Faction;
    protected int m_PlayerId;
    protected Unit m_myUnit;
    protected AttackInfo m_AttackInfo;
    protected Vector3 m_Direction;
    protected float m_LeftDistance;
    protected bool m_DestroySelf;

    public virtual void New(Model model, InfoBullet infoBullet, int faction)
    {
        m_Faction = faction;
        hitEffect = infoBullet.param.GetStr("hitEffect", hitEffect);
    }

    public virtual void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        m_myUnit = fromUnit;
        m_PlayerId = playerId;
        m_AttackInfo = info;
        m_DestroySelf = false;
        speed = info.bulletSpeed;
        rotateSpeed = info.bulletRotateSpeed;
        distance = info.bulletDistance > 0f ? info.bulletDistance : info.fireDistance;
        m_LeftDistance = distance;
        gameObject.layer = LayerManager.GetLayer(playerId).bulletLayer;
        transform.position = p.Z(transform.position.z);
        m_Direction = dir.Z0().normalized;
        if (m_Direction != Vector3.zero)
        {
            transform.up = m_Direction;
        }
    }

    protected virtual void _SelfDestory()
    {
        BulletManager.Free(gameObject);
    }

    protected virtual void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_DestroySelf) return;
        m_DestroySelf = true;

        TargetPick targetPick = TargetPick.From(coll);
        m_AttackInfo.AttackOn(targetPick, transform.position, m_myUnit, hitEffect, m_Faction);
    }

    /// <summary>
    /// Turns the shot before each step of its flight; a plain shot flies straight.
    /// </summary>
    protected virtual void _Steer()
    {
    }

    protected virtual void Update()
    {
        if (Common.pause) return;

        if (m_DestroySelf || m_LeftDistance < 0)
        {
            _SelfDestory();
            return;
        }

        _Steer();
        float moveDistance = speed * Time.deltaTime;
        transform.position += m_Direction * moveDistance;
        m_LeftDistance -= moveDistance;
    }
}
