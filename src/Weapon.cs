using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// A weapon on a unit's model, firing from its fire points. Its unit sets the fire mode; each frame
/// it looks for a target in range and in its arc, the unit's locked target first, and fires on its
/// own timing while it has one. Without a target it acts as released.
/// </summary>
public abstract class Weapon : PartImp
{
    [SerializeField]
    protected List<Transform> _firePoints = new List<Transform>();

    [SerializeField]
    protected ParticleSystem[] firePointEffects = new ParticleSystem[0];

    [SerializeField]
    protected string _bulletType = string.Empty;

    protected Unit _myUnit;
    protected AttackInfo _attackInfo = new AttackInfo();
    protected AttackInfo _attackInfoBuffed = new AttackInfo();
    protected FireControl _fireMode = FireControl.Release;

    /// <summary>
    /// How long the weapon holds its aim after a shot.
    /// </summary>
    protected float _fireRotateStopCD = 0.1f;

    /// <summary>
    /// Degrees a second that an aiming weapon turns.
    /// </summary>
    protected float _rotateSpeed = 360f;

    /// <summary>
    /// The arc around the unit's heading that an aiming weapon covers.
    /// </summary>
    protected float _rotateRange = 360f;

    float _rotateCDTimer;
    TargetFinder_Weapon2Enemy _finder = new TargetFinder_Weapon2Enemy();

    public string bulletType
    {
        get { return _bulletType; }
    }

    public AttackInfo attackInfoBuffed
    {
        get { return _attackInfoBuffed; }
    }

    public abstract float dps { get; }

    public abstract bool isInAttacking { get; }

    public abstract bool isFireReady { get; }

    public abstract AttackMode attackMode { get; }

    public virtual int attackCount
    {
        get { return _attackInfoBuffed.attackCount; }
    }

    public abstract int attackCountChar { get; }

    /// <summary>
    /// Weapons that turn toward their target; the others fire along their own heading.
    /// </summary>
    protected virtual bool _aims
    {
        get { return false; }
    }

    protected abstract void _UpdateFire();

    /// <summary>
    /// Takes the unit's weapon definition: the attack at the part's level, its damage kind and the
    /// bonus that kind gives against each defence, with the player's research in battle.
    /// </summary>
    public void Init(Unit unit, XmlElement infoNode, XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part)
    {
        _myUnit = unit;
        _attackInfo.Load(e_base, e_levelup, e_starup, part);
        _attackInfo.damageType = CibaXmlUtils.ReadAttrEnum<DamageType>(infoNode, "damageType", DamageType.Normal);
        _attackInfo.antiList.LoadBase(_attackInfo.damageType);
        if (part != null && Common.isInBattle && unit.playerId == 0)
        {
            _attackInfo.antiList.LoadCharSimpleUnit(part, _attackInfo.damageType);
        }
        else if (part != null)
        {
            _attackInfo.antiList.LoadChar(part);
        }
        _attackInfo.antiList.Apply();
        _LoadInfo(infoNode);
        _attackInfoBuffed = _attackInfo.Copy();
    }

    protected virtual void _LoadInfo(XmlElement infoNode)
    {
        _bulletType = CibaXmlUtils.ReadAttrStr(infoNode, "bulletType", _bulletType);
        _fireRotateStopCD = CibaXmlUtils.ReadAttrFloat(infoNode, "fireRotateStopCD", _fireRotateStopCD);
        _rotateSpeed = CibaXmlUtils.ReadAttrFloat(infoNode, "rotateSpeed", _rotateSpeed);
        _rotateRange = CibaXmlUtils.ReadAttrFloat(infoNode, "rotateRange", _rotateRange);
    }

    public void Fire(FireControl mode)
    {
        _fireMode = mode;
    }

    protected void _setRotateCD(float cd)
    {
        _rotateCDTimer = cd;
    }

    /// <summary>
    /// The unit's buffs changed.
    /// </summary>
    public void NotifyBuffChange()
    {
        OnBuffChange();
    }

    /// <summary>
    /// The buffed attack starts again from the weapon's own, and each buff on the unit changes it.
    /// </summary>
    protected virtual void OnBuffChange()
    {
        _attackInfoBuffed = _attackInfo.Copy();
        _myUnit.buffList.OnCalcAttackInfo(_attackInfoBuffed);
    }

    protected virtual void Awake()
    {
        if (firePointEffects.Length < _firePoints.Count)
        {
            System.Array.Resize(ref firePointEffects, _firePoints.Count);
        }
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// The target to fire at: the unit's locked one if this weapon reaches it, else the nearest
    /// enemy in range and in the arc.
    /// </summary>
    protected virtual Unit _FindTarget()
    {
        Transform heading = _aims ? _myUnit.transform : transform;
        float rotate = heading.up.DirToAngle();
        float range = _aims ? _rotateRange : _attackInfoBuffed.attackArc;
        Unit locked = _myUnit.targetLocked;
        if (locked != null && locked.isValid)
        {
            Unit t = _finder.Set(_myUnit, transform, _attackInfoBuffed, rotate, range, locked);
            if (t != null)
            {
                return t;
            }
        }
        return _finder.Find(_myUnit, transform, _attackInfoBuffed, rotate, range);
    }

    protected virtual void Update()
    {
        if (Common.pause || _myUnit == null || !_myUnit.isValid)
        {
            return;
        }
        if (_rotateCDTimer > 0f)
        {
            _rotateCDTimer -= Time.deltaTime;
        }

        Unit target = _FindTarget();
        _attackInfoBuffed.targetLocked = target;
        if (target != null && _aims && _rotateCDTimer <= 0f)
        {
            CibaDir2D.RotateToDir((target.position - transform.position).Z0(), transform, _rotateSpeed);
        }

        if (target == null && _fireMode != FireControl.Release)
        {
            FireControl mode = _fireMode;
            _fireMode = FireControl.Release;
            _UpdateFire();
            _fireMode = mode;
        }
        else
        {
            _UpdateFire();
        }
    }
}
