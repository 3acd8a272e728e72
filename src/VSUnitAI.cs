using UnityEngine;

/// <summary>
/// The controller of a unit in a lane. It runs its command each frame; the lane move advances
/// toward the enemy base, stops at the nearest enemy within reach in its lane (or at the turret
/// guarding the enemy base, or at the base once the turret is gone), locks it and fires.
/// </summary>
public class VSUnitAI : MonoBehaviour
{
    public enum CmdType
    {
        VSMove,
    }

    public class Cmd
    {
        public CmdType type;
    }

    [HideInInspector]
    public Unit unit;

    [HideInInspector]
    public int player;

    [HideInInspector]
    public int channel;

    /// <summary>
    /// Units that join a lane for an event rather than as a side's force.
    /// </summary>
    [HideInInspector]
    public bool isOtherUnit;

    /// <summary>
    /// The y the unit heads for: the enemy base's line.
    /// </summary>
    protected float moveEndPosY;

    protected float searchDisFactor = 1f;
    protected Unit m_AttackTargetUnit;
    protected SimpleUnitBase _enemyBase;

    Cmd _cmd = new Cmd { type = CmdType.VSMove };
    bool _firstIn = true;

    /// <summary>
    /// How near in its lane an enemy must be for the unit to stop and fight: its longest reach.
    /// </summary>
    protected virtual float attackDistance
    {
        get
        {
            float d = 0f;
            for (int i = 0; i < unit.weapons.Count; i++)
            {
                d = Mathf.Max(d, unit.weapons[i].attackInfoBuffed.fireDistance);
            }
            return d;
        }
    }

    /// <summary>
    /// The unit is known from the start, so a controller's Init may read it before the base's.
    /// </summary>
    protected virtual void Awake()
    {
        unit = GetComponent<Unit>();
    }

    public virtual void Init(SimpleUnitBase enemyBase, int player, int chl)
    {
        unit = GetComponent<Unit>();
        _enemyBase = enemyBase;
        this.player = player;
        channel = chl;
        moveEndPosY = player == 0 ? VSConst.battleVSBasePosY : -VSConst.battleVSBasePosY;
        _firstIn = true;
    }

    protected virtual bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _InReach(_CanAttckEnemyBase());
        }
        if (m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _InReach(_CanAttckEnemyTurret());
        }
        if (m_AttackTargetUnit != null)
        {
            unit.MoveTo(Vector3.zero);
            unit.targetLocked = m_AttackTargetUnit;
            unit.Fire(FireControl.Hold);
        }
        else
        {
            unit.targetLocked = null;
            unit.MoveTo(new Vector3(unit.position.x, moveEndPosY, 1f));
            unit.Fire(FireControl.Release);
        }
        return true;
    }

    Unit _InReach(Unit target)
    {
        return target != null && Mathf.Abs(target.position.y - unit.position.y) < attackDistance * searchDisFactor ? target : null;
    }

    /// <summary>
    /// Keeps the current target while it lives within reach, else takes the enemy in the lane
    /// nearest along it within reach.
    /// </summary>
    protected Unit _DetectTarget(Unit curTarget, float distance)
    {
        float reach = distance * searchDisFactor;
        if (curTarget != null && curTarget.isValid && Mathf.Abs(curTarget.position.y - unit.position.y) < reach)
        {
            return curTarget;
        }
        Unit result = null;
        foreach (VSUnitAI mm in VS2BattleMain.instance.chlUnits[1 - player][channel])
        {
            if (mm == null || !mm.unit.isValid || Mathf.Abs(mm.unit.position.y) > VSConst.battleVSFaraway)
            {
                continue;
            }
            float dis = Mathf.Abs(mm.unit.position.y - unit.position.y);
            if (dis < reach)
            {
                reach = dis;
                result = mm.unit;
            }
        }
        return result;
    }

    /// <summary>
    /// The enemy base of the lane, once the turret guarding it is gone.
    /// </summary>
    protected Unit _CanAttckEnemyBase()
    {
        if (_enemyBase != null && _enemyBase.isValid && _CanAttckEnemyTurret() == null)
        {
            return _enemyBase;
        }
        return null;
    }

    /// <summary>
    /// The turret guarding the enemy base of the lane, while it stands.
    /// </summary>
    protected Unit _CanAttckEnemyTurret()
    {
        if (_enemyBase != null && _enemyBase.turret != null && _enemyBase.turret.isValid)
        {
            return _enemyBase.turret;
        }
        return null;
    }

    protected virtual void Update()
    {
        if (Common.pause || unit == null || !unit.isValid || VS2BattleMain.instance == null || VS2BattleMain.instance.isGameStop)
        {
            return;
        }
        CmdUpdate_VSMove(_cmd, _firstIn);
        _firstIn = false;
    }
}
