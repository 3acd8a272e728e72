/*
 * Weapon base for damage-over-time attacks, run as a three-state cycle in _UpdateFire. Ready calls
 * FireImp and, on success, enters Casting for the buffed duration. Casting ends when the duration
 * runs out, IsCastingBreakOff returns true or the mode is Release; StopFireImp then runs and
 * Cooldown starts with the buffed cooldown. Cooldown counts down back to Ready. OnEnable resets to
 * Ready with both timers cleared.
 */
using UnityEngine;

public abstract class WeaponDPC : Weapon {

	protected abstract bool FireImp();

 	protected float _fireCooldown;

	/// <summary>
	/// 持续伤害总时间
	/// </summary>
	protected float _fireDUTimer;

	/// <summary>
	/// 持续伤害后的冷却时间
	/// </summary>
	protected float _fireCDTimer;

	protected SkillState _state;

	protected bool _isInAttacking;

    public override bool isInAttacking
    {
        get { return false; }
    }

	/// <summary>
	/// 基础伤害攻击冷却时间
	/// </summary>
	/// <value>The dps.</value>
	public override float dps {
		get {
			// One attack's damage spread over a full cast plus cooldown. Example: 60 damage, a 2 s
			// duration and a 1 s cooldown give 20 per second.
			return attackCount * _attackInfo.damage / (_attackInfo.cooldown + _attackInfo.duration);
		}
	}

	public override bool isFireReady {
		get {
			return _fireCDTimer <= 0f;
		}
	}

	/// <summary>
	/// 攻击数量额外加成次数上限
	/// </summary>
	public override int attackCount {
		get {
			return 1;
		}
	}

	public override int attackCountChar {
		get {
			return 0;
		}
	}
	public override AttackMode attackMode {
		get {
			return AttackMode.DPC;
		}
	}

	protected virtual bool IsCastingBreakOff() {
		return false;
	}

	protected virtual Unit GetCurTarget() {
		return null;
	}

	protected virtual void StopFireImp() {
	}

	protected override void Awake() {
		base.Awake();
		this._attackInfo.damageMode = DamageMode.DPC;
	}

	protected override void OnEnable() {
		base.OnEnable();
		_state = SkillState.Ready;
		_fireDUTimer = 0;
		_fireCDTimer = 0;
	}

	protected override void _UpdateFire() {
		if (_state == SkillState.Casting) {
			// 持续伤害
			_fireDUTimer -= Time.deltaTime;
			if (_fireDUTimer <= 0f || IsCastingBreakOff() ||
				_fireMode == FireControl.Release) {
				// 角度偏差大或者达到持续伤害时间到或者控制者取消攻击
				StopFireImp();
				_state = SkillState.Cooldown;

				// Buffed values are read only at each transition, so a buff that changes mid-cast
				// affects only the next phase.
				_fireCDTimer = this._attackInfoBuffed.cooldown;
				_fireDUTimer = 0f;
			}
		} else if (_state == SkillState.Cooldown) {
			// 冷却状态
			_fireCDTimer -= Time.deltaTime;
			if (_fireCDTimer <= 0f) {
				_fireCDTimer = 0f;
				_state = SkillState.Ready;
			}
		} else if (_state == SkillState.Ready && _fireMode != FireControl.Release) {
			// 发射准备状态
			if (FireImp()) {
				_state = SkillState.Casting;

				_fireDUTimer = this._attackInfoBuffed.duration;

				if (_fireMode == FireControl.Once) {
					_fireMode = FireControl.Release;
				}
			}
		}

		if (_fireMode == FireControl.OnceRightNow) {
			_fireMode = FireControl.Release;
		}
	}
}
