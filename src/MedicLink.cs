using UnityEngine;

/// <summary>
/// A heal beam from a unit to an ally. Linked, it marks the ally with a "MedicLink" buff and grows
/// out to it; while the ally is hurt it heals it hpRecoverPerSec a second (inMedic). It lets go
/// when the ally dies or leaves the radius, or its own unit is gone. The beam is a quad mesh along
/// the link's up.
/// </summary>
public class MedicLink : MonoBehaviour, IBullet
{
    const float growTime = 0.1f;

    [HideInInspector]
    public bool inLink;

    [HideInInspector]
    public bool inMedic;

    [HideInInspector]
    public float width = 8f;

    protected Vector2[] m_UV = new Vector2[4];
    protected MeshFilter _filter;

    Unit _unit;
    Unit _target;
    Buff _buff;
    int _hpRecoverPerSec;
    float _radius;
    float _growth;
    float _hpLeft;

    public virtual void New(Model model, InfoBullet infoBullet, int faction)
    {
        width = infoBullet.param.GetFloat("width", width);
        _filter = GetComponent<MeshFilter>();
        if (_filter == null)
        {
            _filter = gameObject.AddComponent<MeshFilter>();
        }
    }

    public void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        _unit = fromUnit;
    }

    public void Init(Unit unit, int hpRecoverPerSec, float radius)
    {
        _unit = unit;
        _hpRecoverPerSec = hpRecoverPerSec;
        _radius = radius;
        EndLink();
    }

    public void Link(Unit target)
    {
        _target = target;
        inLink = true;
        _growth = 0f;
        _buff = new Buff { name = "MedicLink", unitOn = target };
        target.buffList.Add(_buff);
    }

    public void EndLink()
    {
        if (_buff != null)
        {
            _buff.unitOn.buffList.CancelBuff(_buff);
            _buff = null;
        }
        inLink = false;
        inMedic = false;
        _target = null;
        _growth = 0f;
        _OnUpdateMesh(0f, 0f);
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

    void Update()
    {
        if (Common.pause || !inLink)
        {
            return;
        }
        if (_unit == null || !_unit.isValid || !_target.isValid || !CibaDir2D.DistanceLessThan(_target.position, _unit.position, _radius))
        {
            EndLink();
            return;
        }

        Vector3 off = (_target.position - transform.position).Z0();
        transform.up = off;
        _growth = Mathf.Min(1f, _growth + Time.deltaTime / growTime);
        _OnUpdateMesh(_growth, off.magnitude);

        inMedic = _target.curHp < _target.hp;
        if (inMedic && _growth >= 1f)
        {
            // Fractions of a point carry over to the next frame.
            _hpLeft += _hpRecoverPerSec * Time.deltaTime;
            int add = (int)_hpLeft;
            _hpLeft -= add;
            _target.curHp = Mathf.Min(_target.hp, _target.curHp + add);
        }
    }

    void OnDestroy()
    {
        if (_buff != null)
        {
            _buff.unitOn.buffList.CancelBuff(_buff);
        }
    }
}
