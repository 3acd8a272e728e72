using UnityEngine;

/// <summary>
/// One lane's part of a player's base, with the turret that guards it standing in front. Hits on
/// it wear down the whole base's hull, which is destroyed as one.
/// </summary>
public class SimpleUnitBase : SimpleUnit
{
    /// <summary>
    /// How far in front of its base part a turret stands.
    /// </summary>
    const float turretOffset = 150f;

    [HideInInspector]
    public BaseHull baseHull;

    [HideInInspector]
    public SimpleUnit turret;

    public void Init(BaseHull baseHull, int playerId, int faction, string turretName, int turretLevel, int turretStar, int channel)
    {
        this.baseHull = baseHull;
        isBase = true;
        if (!string.IsNullOrEmpty(turretName))
        {
            turret = UnitManager.CreateSimpleUnit(playerId == 0, turretName, turretLevel, turretStar, faction);
            turret.transform.position = transform.position + transform.up * turretOffset;
            turret.transform.rotation = transform.rotation;
            turret.Fire(FireControl.Hold);
        }
    }

    public void LockTurretShield(bool locked)
    {
        if (turret != null && turret.shield != null)
        {
            turret.shield.locked = locked;
        }
    }

    public override void OnDamage(int damage, Unit from)
    {
        if (state != UnitState.Valid || baseHull.curHp <= 0)
        {
            return;
        }
        baseHull.curHp = Mathf.Max(0, baseHull.curHp - damage);
        curHp = baseHull.curHp;
    }
}
