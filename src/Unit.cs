using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// A ship or building in battle: its stats, hp and shield, engine, weapons, skills and buffs. It
/// moves toward the point its controller gives, turns toward what it aims at, and dies when its hp
/// runs out.
/// </summary>
public class Unit : MonoBehaviour
{
    [HideInInspector]
    public string unitName = string.Empty;

    [HideInInspector]
    public int playerId;

    /// <summary>
    /// The level it was built or raised to; its main part holds the same.
    /// </summary>
    [HideInInspector]
    public int level;

    [HideInInspector]
    public int faction;

    [HideInInspector]
    public UnitClass unitClass;

    [HideInInspector]
    public UnitSize unitSize;

    [HideInInspector]
    public UnitType unitType;

    [HideInInspector]
    public UnitState state = UnitState.Borning;

    [HideInInspector]
    public int hp;

    [HideInInspector]
    public int curHp;

    [HideInInspector]
    public int defence;

    /// <summary>
    /// Defence added by buffs and controllers on top of the unit's own.
    /// </summary>
    [HideInInspector]
    public int defenceBuffAdd;

    [HideInInspector]
    public int powerSupply;

    [HideInInspector]
    public float dodge;

    [HideInInspector]
    public bool isBase;

    /// <summary>
    /// Special units (shown only, or scenery) are left out of area hits and the enemy's counts.
    /// </summary>
    [HideInInspector]
    public bool isSpecial;

    [HideInInspector]
    public float boundRadius;

    /// <summary>
    /// The unit's extent around its centre, in its own space.
    /// </summary>
    [HideInInspector]
    public Bounds bound;

    [HideInInspector]
    public Unit targetLocked;

    [HideInInspector]
    public Shield shield;

    [HideInInspector]
    public Model model;

    /// <summary>
    /// The main frame: an assembled unit's root part, or the part on a simple unit's root.
    /// </summary>
    [HideInInspector]
    public Part rootPart;

    public ResistanceList resistanceList = new ResistanceList();
    public UnitMainInfo mainInfo = new UnitMainInfo();
    public ShieldInfo shieldInfo = new ShieldInfo();
    public Engine engine = new Engine();
    public List<Weapon> weapons = new List<Weapon>();
    public SkillList skillList = new SkillList();
    public BuffList buffList = new BuffList();

    Vector3 _moveDest;
    float _moveRate;
    Vector3 _faceDir;
    Unit _aimTarget;

    public Vector3 position
    {
        get { return transform.position; }
    }

    public DefenceType defenceType
    {
        get { return mainInfo.defenceType; }
    }

    public bool isValid
    {
        get { return this && state == UnitState.Valid && gameObject.activeInHierarchy; }
    }

    public bool isVeryLarge
    {
        get { return unitSize > UnitSize.Building; }
    }

    /// <summary>
    /// Heads for the point (x, y) at z times the engine's speed; a z of 0 stops.
    /// </summary>
    public void MoveTo(Vector3 dest)
    {
        _moveDest = dest.Z0();
        _moveRate = dest.z;
    }

    public void Fire(FireControl mode)
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            weapons[i].Fire(mode);
        }
    }

    /// <summary>
    /// Locks the target for the weapons and turns the hull toward it.
    /// </summary>
    public void AimTarget(Unit target)
    {
        targetLocked = target;
        _aimTarget = target;
    }

    /// <summary>
    /// Turns the hull toward the point (x, y).
    /// </summary>
    public void AimTo(Vector3 point)
    {
        _aimTarget = null;
        _faceDir = (point - position).Z0();
    }

    public void FaceTo(Vector3 dir)
    {
        _aimTarget = null;
        _faceDir = dir.Z0();
    }

    /// <summary>
    /// Takes the main frame's hull from its node, with what its part gives at its level and star
    /// from the attribute nodes, and the part's traits; in battle the part first takes its side's
    /// research traits for its defence type, its name and all units.
    /// </summary>
    protected void LoadMainInfo(XmlElement node, XmlElement b, XmlElement l, XmlElement s, Part part)
    {
        mainInfo.Clear();
        mainInfo.LoadInfo(node);
        if (Common.isInBattle)
        {
            GlobalChars chars = GlobalBattle.chars[playerId];
            part.charList.AddRange(chars.GetDefenceTypeChars(defenceType));
            part.charList.AddRange(chars.GetOrCreateUnitNameChars(unitName));
            part.charList.AddRange(chars.commonChars);
        }
        UnitGainInfo gain = new UnitGainInfo();
        gain.Load(b, l, s, part);
        mainInfo.Add(gain, true);
        mainInfo.LoadChar(part);
    }

    /// <summary>
    /// Works the stats out again after its parts changed; an assembled unit sums them from its
    /// parts.
    /// </summary>
    public virtual void Recalc()
    {
    }

    public bool IsTypeUnit(UnitType type)
    {
        return unitType == type;
    }

    /// <summary>
    /// Whether a friendly unit's raised shield covers this one.
    /// </summary>
    public bool IsProjectByOtherShield()
    {
        foreach (Unit u in UnitManager.GetUnits(playerId))
        {
            if (u != this && u.isValid && u.shield != null && u.shield.isUp && u.shield.Contains(position))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes hull damage; at 0 hp the unit dies.
    /// </summary>
    public virtual void OnDamage(int damage, Unit from)
    {
        if (state != UnitState.Valid)
        {
            return;
        }
        curHp -= damage;
        if (curHp <= 0)
        {
            curHp = 0;
            Die();
        }
    }

    protected virtual void Die()
    {
        state = UnitState.Dying;
        Fire(FireControl.Release);
        UnitManager.Unregister(this);
        EffectManager.CreateEffect("Explode", unitSize.ToString(), Color.white, Common.factions[faction].style, position, null);
        state = UnitState.Free;
        Destroy(gameObject);
    }

    public void OnBuffChange()
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            weapons[i].NotifyBuffChange();
        }
    }

    protected virtual void Update()
    {
        if (Common.pause || state != UnitState.Valid)
        {
            return;
        }

        skillList.Update();
        buffList.Update(Time.deltaTime);

        if (_moveRate > 0f)
        {
            Vector3 d = (_moveDest - position).Z0();
            float step = engine.moveSpeed * _moveRate * Time.deltaTime;
            transform.position = d.magnitude <= step ? _moveDest.Z(position.z) : position + d.normalized * step;
            if (d.sqrMagnitude > 1f)
            {
                _faceDir = d;
            }
        }

        Vector3 face = _aimTarget != null && _aimTarget.isValid ? (_aimTarget.position - position).Z0() : _faceDir;
        if (face.sqrMagnitude > 0.01f)
        {
            CibaDir2D.RotateToDir(face, transform, engine.rotateSpeed);
        }
    }
}
