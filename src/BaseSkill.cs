using UnityEngine;

/// <summary>
/// A skill a player or unit casts: its cost in skill points, how it is aimed, how long it acts
/// and its cooldown. A cast from Ready starts it (OnStartCast); one with a duration stays in
/// CastActivity that long and then ends (OnEndCast); the cooldown follows, and the skill is Ready
/// again when it has run. A skill set to cast itself does so whenever it is Ready.
/// </summary>
public class BaseSkill
{
    public enum CastType
    {
        Click,
        Unit,
        Position,
    }

    public string name = string.Empty;
    public int skillPoint;
    public CastType castType;
    public float castRadius;

    /// <summary>
    /// The lane a Unit skill is cast on.
    /// </summary>
    public int castChannel;

    /// <summary>
    /// The point a Position skill is cast at.
    /// </summary>
    public Vector3 castPosition;

    public SkillMode mode;
    public float cooldown;
    public float duration;

    /// <summary>
    /// Whether the skill casts itself each time it is Ready.
    /// </summary>
    public bool autoCast;

    protected SkillState _state = SkillState.Ready;
    protected float _timer;

    public virtual void Cast()
    {
        if (_state != SkillState.Ready)
        {
            return;
        }
        if (duration > 0f)
        {
            _state = SkillState.CastActivity;
            _timer = duration;
        }
        else
        {
            _state = SkillState.Cooldown;
            _timer = cooldown;
        }
        OnStartCast();
    }

    protected virtual void OnStartCast()
    {
    }

    protected virtual void OnEndCast()
    {
    }

    protected virtual void OnReinit()
    {
    }

    /// <summary>
    /// Runs each frame: the cast's and the cooldown's timers, and the cast of a skill that casts
    /// itself.
    /// </summary>
    public virtual void OnUpdate()
    {
        if (_state == SkillState.CastActivity)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0f)
            {
                _state = SkillState.Cooldown;
                _timer = cooldown;
                OnEndCast();
            }
        }
        else if (_state == SkillState.Cooldown)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0f)
            {
                _state = SkillState.Ready;
            }
        }
        if (autoCast && _state == SkillState.Ready)
        {
            Cast();
        }
    }

    public SkillState GetSkillState()
    {
        return _state;
    }

    /// <summary>
    /// The part of the cooldown still to run: 1 while the skill acts and just after, 0 when Ready.
    /// </summary>
    public float GetLeftRatio()
    {
        if (_state == SkillState.CastActivity)
        {
            return 1f;
        }
        return _state == SkillState.Cooldown && cooldown > 0f ? _timer / cooldown : 0f;
    }
}
