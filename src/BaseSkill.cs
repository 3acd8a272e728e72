using UnityEngine;

/// <summary>
/// A skill a player or unit casts: its cost in skill points, how it is aimed, and its cooldown. A
/// cast from Ready runs OnCast and starts the cooldown; the skill is Ready again when it ends.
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

    protected SkillState _state = SkillState.Ready;
    protected float _cooldownTimer;

    public virtual void Cast()
    {
        if (_state != SkillState.Ready)
        {
            return;
        }
        _state = SkillState.Cooldown;
        _cooldownTimer = cooldown;
        OnCast();
    }

    protected virtual void OnCast()
    {
    }

    public void Update(float dt)
    {
        if (_state == SkillState.Cooldown)
        {
            _cooldownTimer -= dt;
            if (_cooldownTimer <= 0f)
            {
                _state = SkillState.Ready;
            }
        }
    }

    public SkillState GetSkillState()
    {
        return _state;
    }

    /// <summary>
    /// The part of the cooldown still to run, 1 just after a cast.
    /// </summary>
    public float GetLeftRatio()
    {
        return _state == SkillState.Cooldown && cooldown > 0f ? _cooldownTimer / cooldown : 0f;
    }
}
