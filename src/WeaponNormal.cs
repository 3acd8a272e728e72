/*
 * Weapon base for repeated shots at fireRate. While the fire mode is not Release, _UpdateFire
 * fires each time the timer reaches zero. After release, the timer keeps draining to zero, so
 * pressing again still waits out the remainder.
 */
using UnityEngine;

public abstract class WeaponNormal : Weapon {
	protected float _fireCDTimer;

	protected SkillState _state;

	protected abstract bool FireImp();

	/// <summary>
	/// 基础伤害攻击冷却时间
	/// </summary>
	/// <value>The dps.</value>
	public override float dps {
		get {
			// Example: 2 attacks of 10 damage at fireRate 3 give 60.
			return attackCount * _attackInfo.damage * _attackInfo.fireRate;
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
			return AttackMode.Normal;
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

	protected override void OnEnable() {
		base.OnEnable();
		_fireCDTimer = 0f;
	}

	protected override void _UpdateFire() {
		if (_fireMode != FireControl.Release) {
			// 不在射击
			var interval = 1f / this.attackInfoBuffed.fireRate;
			_fireCDTimer -= Time.deltaTime;
			if (_fireCDTimer <= 0f) {
				// 射击间隔到达
				if (FireImp()) {
					// Adding the interval instead of setting it keeps the frame's overshoot, so
					// the average rate holds. Example: fireRate 4 gives 0.25 s, and a timer at
					// -0.02 becomes 0.23.
					_fireCDTimer += interval;
				} else {
					// A failed FireImp leaves the timer at zero, so firing is retried next frame.
					_fireCDTimer = 0;
				}

				_setRotateCD(_fireRotateStopCD);

				if (_fireMode == FireControl.Once) {
					// 来攻击一次命令，重置攻击状态
					_fireMode = FireControl.Release;
				}
			}

			if (_fireMode == FireControl.OnceRightNow) {
				// 状态改变
				_fireMode = FireControl.Release;
			}
		} else {
			// 结束攻击
			if (_fireCDTimer > 0) {
				_fireCDTimer -= Time.deltaTime;
				if (_fireCDTimer < 0) {
					_fireCDTimer = 0;
				}
			}
		}
	}
}
