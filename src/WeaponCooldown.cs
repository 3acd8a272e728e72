/*
 * Weapon base for cooldown-style attacks. Each frame, _UpdateFire counts down while in Cooldown;
 * once Ready and not released, it calls the subclass FireImp. A successful shot starts the
 * rotation hold and moves to Cooldown. Once mode drops to Release after one successful shot, and
 * OnceRightNow drops to Release after one frame whether or not it fired.
 */
using UnityEngine;

public abstract class WeaponCooldown : Weapon {
	protected float _fireCooldown;

	/// <summary>
	/// 独立的冷却时间
	/// </summary>
	protected float _fireCDTimer;

	protected SkillState _state;

	protected abstract bool FireImp();

	/// <summary>
	/// 基础伤害攻击冷却时间
	/// </summary>
	/// <value>The dps.</value>
	public override float dps {
		get {
			// Damage over one attack duration, times the attack count. Example: 2 attacks of 30
			// damage over 1.5 s give 40.
			return attackCount * _attackInfo.damage / (_attackInfo.duration);
		}
	}

    public override bool isInAttacking
    {
        get { return false; }
    }

	public override bool isFireReady {
		get {
			return _fireCDTimer <= 0f;
		}
	}

	public override AttackMode attackMode {
		get {
			return AttackMode.Cooldown;
		}
	}

	/// <summary>
	/// 攻击数量额外加成次数上限
	/// </summary>
	public override int attackCountChar {
		get {
			return 0;
		}
	}
	protected override void Awake()
	{
		base.Awake();

		this._attackInfo.damageMode = DamageMode.Normal;
	}

	protected override void _UpdateFire() {
		if (_state == SkillState.Cooldown) {
			// 冷却状态
			_fireCDTimer -= Time.deltaTime;
			if (_fireCDTimer <= 0f) {
				_fireCDTimer = 0f;
				_state = SkillState.Ready;
			}
		} else if (_state == SkillState.Ready && _fireMode != FireControl.Release) {
			// 发射准备状态
			if (FireImp()) {
				_setRotateCD(_fireRotateStopCD);

				_state = SkillState.Cooldown;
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
