using UnityEngine;

/// <summary>
/// A beam from a fire point to one target. While it attacks it grows out to the target and hits
/// it, or the shield in front of it, every dsc seconds; it ends when the target dies or leaves its
/// reach. The beam is a quad mesh along the lance's up.
/// </summary>
public class AppointLance : MonoBehaviour, IBullet
{
    const float growTime = 0.1f;

    [HideInInspector]
    public Unit target;

    [HideInInspector]
    public bool inAttack;

    [HideInInspector]
    public float width = 8f;

    protected AttackInfo m_Info;
    protected Unit m_myUnit;
    protected int m_Faction;
    protected string hitEffect = string.Empty;
    protected Vector2[] m_UV = new Vector2[4];
    protected MeshFilter _filter;

    float _growth;
    float _attackTimer;

    public virtual void New(Model model, InfoBullet infoBullet, int faction)
    {
        m_Faction = faction;
        hitEffect = infoBullet.param.GetStr("hitEffect", hitEffect);
        width = infoBullet.param.GetFloat("width", width);
        _filter = GetComponent<MeshFilter>();
        if (_filter == null)
        {
            _filter = gameObject.AddComponent<MeshFilter>();
        }
    }

    public void Init(Unit unit, AttackInfo info)
    {
        Init(transform.position, transform.up, unit, unit.playerId, info);
    }

    public virtual void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo)
    {
        m_myUnit = fromUnit;
        m_Info = attackInfo;
        gameObject.layer = LayerManager.GetLayer(playerId).bulletLayer;
        EndAttack();
    }

    public virtual bool Attack(Unit t, AttackInfo info)
    {
        if (t == null || !t.isValid)
        {
            return false;
        }
        m_Info = info;
        target = t;
        inAttack = true;
        _growth = 0f;
        _attackTimer = 0f;
        return true;
    }

    public virtual void EndAttack()
    {
        inAttack = false;
        target = null;
        _growth = 0f;
        _OnUpdateMesh(0f, 0f);
    }

    protected virtual void _OnAttack(ref TargetPick targetPick)
    {
        m_Info.AttackOn(targetPick, targetPick.point, m_myUnit, hitEffect, m_Faction);
    }

    /// <summary>
    /// Lays the beam's quad out to growth times its length.
    /// </summary>
    protected virtual void _OnUpdateMesh(float growth, float length)
    {
        float l = growth * length;
        float w = width * 0.5f;
        _filter.mesh.vertices = new[] { new Vector3(-w, 0f, 0f), new Vector3(w, 0f, 0f), new Vector3(-w, l, 0f), new Vector3(w, l, 0f) };
        _filter.mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };
    }

    protected virtual void Update()
    {
        if (Common.pause || !inAttack)
        {
            return;
        }
        if (target == null || !target.isValid || !CibaDir2D.DistanceLessThan(target.position, transform.position, m_Info.fireDistance * 1.2f))
        {
            EndAttack();
            return;
        }

        float length = (target.position - transform.position).Z0().magnitude;
        _growth = Mathf.Min(1f, _growth + Time.deltaTime / growTime);
        _OnUpdateMesh(_growth, length);

        // The hits' timer runs once the beam is grown, so the first two are a whole interval apart.
        _attackTimer -= _growth >= 1f ? Time.deltaTime : 0f;
        if (_growth >= 1f && _attackTimer <= 0f)
        {
            _attackTimer += m_Info.dsc;
            TargetPick targetPick = TargetPick.From(target, target.position);
            targetPick.ToShield();
            _OnAttack(ref targetPick);
        }
    }
}
