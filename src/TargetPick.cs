using UnityEngine;

/// <summary>
/// What a shot touched: a unit, or the shield in front of it, and where.
/// </summary>
public struct TargetPick
{
    public Unit unit;
    public Shield shield;
    public Vector3 point;

    public static TargetPick none
    {
        get { return new TargetPick(); }
    }

    static TargetPick _From(Collider2D collider, Vector3 point)
    {
        TargetPick pick = new TargetPick { point = point };
        if (collider != null)
        {
            pick.shield = collider.GetComponent<Shield>();
            pick.unit = pick.shield != null ? pick.shield.unit : collider.GetComponentInParent<Unit>();
        }
        return pick;
    }

    public static TargetPick From(Collision2D coll)
    {
        return _From(coll.collider, coll.contacts[0].point);
    }

    public static TargetPick From(ref RaycastHit2D hit)
    {
        return _From(hit.collider, hit.point);
    }

    public static TargetPick From(Unit unit, Vector3 point)
    {
        return new TargetPick { unit = unit, point = point };
    }

    /// <summary>
    /// A pick counts while its unit is alive.
    /// </summary>
    public static implicit operator bool(TargetPick pick)
    {
        return pick.unit != null && pick.unit.isValid;
    }

    public Unit GetOwnUnit()
    {
        return unit;
    }

    /// <summary>
    /// A hit on a unit whose shield is up lands on the shield.
    /// </summary>
    public void ToShield()
    {
        if (shield == null && unit != null && unit.shield != null && unit.shield.isUp)
        {
            shield = unit.shield;
        }
        if (shield != null && !shield.isUp)
        {
            shield = null;
        }
    }
}
