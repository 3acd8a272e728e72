using UnityEngine;

/// <summary>
/// A unit's shield: an ellipse around it that takes hits before the hull. It drops at 0 hp and
/// regains rps hp a second once it has not been hit for a while. A locked shield stays down.
/// </summary>
public class Shield : MonoBehaviour
{
    const float recoverDelay = 3f;

    [HideInInspector]
    public Unit unit;

    [HideInInspector]
    public int hp;

    [HideInInspector]
    public int curHp;

    [HideInInspector]
    public int defence;

    [HideInInspector]
    public float rps;

    [HideInInspector]
    public float shieldRadiusX;

    [HideInInspector]
    public float shieldRadiusY;

    [HideInInspector]
    public float shieldOffsetX;

    [HideInInspector]
    public float shieldOffsetY;

    [HideInInspector]
    public float sizeScale = 1f;

    [HideInInspector]
    public bool locked;

    public ResistanceList resistanceList = new ResistanceList();

    float _recoverTimer;
    float _recoverHp;
    CircleCollider2D _collider;
    SpriteRenderer _renderer;

    public bool isUp
    {
        get { return !locked && curHp > 0; }
    }

    /// <summary>
    /// Whether it is up and taking hits, as the hp bars show it.
    /// </summary>
    public bool IsWork()
    {
        return isUp;
    }

    public static Shield Create(Unit unit)
    {
        GameObject go = new GameObject("Shield");
        go.layer = unit.gameObject.layer;
        go.transform.SetParent(unit.transform, false);
        go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Model/Shield");
        go.AddComponent<CircleCollider2D>();
        return go.AddComponent<Shield>();
    }

    public void Init(Unit unit)
    {
        this.unit = unit;
        curHp = hp;
        _collider = GetComponent<CircleCollider2D>();
        _renderer = GetComponent<SpriteRenderer>();
        transform.localPosition = new Vector3(shieldOffsetX, shieldOffsetY, 0f);
        transform.localScale = new Vector3(shieldRadiusX * 2f, shieldRadiusY * 2f, 1f) * sizeScale;
        _Refresh();
    }

    /// <summary>
    /// Whether the point lies inside the shield's ellipse.
    /// </summary>
    public bool Contains(Vector3 point)
    {
        Vector3 d = transform.InverseTransformPoint(point);
        return d.x * d.x + d.y * d.y <= 0.25f;
    }

    public void Damage(int damage)
    {
        curHp = Mathf.Max(0, curHp - damage);
        _recoverTimer = recoverDelay;
        _Refresh();
    }

    void _Refresh()
    {
        _collider.enabled = isUp;
        _renderer.color = CibaColor.Alpha(_renderer.color, hp > 0 ? 0.6f * curHp / hp : 0f);
    }

    void Update()
    {
        if (Common.pause || locked || curHp >= hp)
        {
            return;
        }
        if (_recoverTimer > 0f)
        {
            _recoverTimer -= Time.deltaTime;
            return;
        }
        _recoverHp += rps * Time.deltaTime;
        if (_recoverHp >= 1f)
        {
            curHp = Mathf.Min(hp, curHp + (int)_recoverHp);
            _recoverHp -= (int)_recoverHp;
            _Refresh();
        }
    }
}
