/*
 * AI for a super ship in one lane. Each move update casts restore-hp below a third of hp, and
 * casts missile and torpedo skills every update. Unless near the end line, it holds and summons
 * when an enemy is within range in y, the base or a turret is attackable, or it leads its lane
 * with a guard module. Otherwise it advances and clears summonEnable. VSUnitAI_Attacker1 reads
 * summonEnable to decide whether to follow this ship.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 超级战舰AI
/// </summary> 
[RequireComponent(typeof(Unit))]
public class VSUnitAI_Super : VSUnitAI_Summoner
{
	public SkillPartGuardModule skillGuardModule;
	public Skill skillRestoreHpModule;
	public Skill skillPartMissileArray;
	public Skill skillTorpedoNormalModule;
	public List<SkillSummonUnit> skillSummonUnits;
	bool _isFirst = false;
	public bool summonEnable;
	
	/// <summary>
	/// Skills are looked up by name; any may be null, and each later use checks for that.
	/// </summary>
	public override void Init(SimpleUnitBase enemyBase, int player, int chl) {
		skillPartMissileArray = unit.skillList.Get("PartMissileArray");
		skillRestoreHpModule = unit.skillList.Get("PartRestoreHpModule");
		skillTorpedoNormalModule = unit.skillList.Get("PartTorpedoNormalModule");
		skillGuardModule = (SkillPartGuardModule)unit.skillList.Get("PartGuardModule");
		skillSummonUnits = unit.skillList.GetAll<SkillSummonUnit>();
		
		base.Init(enemyBase, player, chl);
	}
	
	private float _attackDistance = -1;
	
	protected override float attackDistance { 
		get {
		    return 850;
		}
	}

	/// <summary>
	/// Starts at 3, so IsFirst returns the cached false for 3 seconds, then re-evaluates every 0.75
	/// seconds.
	/// </summary>
	float _timer = 3;

	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn) {
		_timer -= Time.deltaTime;
		bool flag = false;

		bool isFirst = IsFirst();

		// Example: hp 900 triggers the restore cast once curHp is below 300.
		if (skillRestoreHpModule != null && unit.curHp < unit.hp / 3) {
			flag = true;
		}
		if (flag) {
			skillRestoreHpModule.Cast();
			if (skillRestoreHpModule.cooldown < 0.1f) {
				flag = false;
			}
		}

		if (skillPartMissileArray != null) {
			skillPartMissileArray.Cast();
		}

		if (skillTorpedoNormalModule != null) {
			skillTorpedoNormalModule.Cast();
		}

		bool flagEnd;
		flagEnd = false;
		// When near the line given by the start position (within 100 units), all hold checks are
		// skipped and the ship keeps moving.
		if (moveEndPosY > 0) {
			if (unit.position.y < -VSConst.battleVSStartPosY + 100)
                flagEnd = true;
		}
		else if (moveEndPosY < 0) {
			if (unit.position.y > VSConst.battleVSStartPosY - 100)
				flagEnd = true;
		}

		//如果应该保持位置
		if (!flagEnd) {
			if (_TargetInRange(attackDistance)) {
				unit.targetLocked = null;
				if (skillSummonUnits != null) {
					_Summon();
					summonEnable = true;
				}
				unit.MoveTo(Vector3.zero);
				return true;
			}

			m_AttackTargetUnit = _CanAttckEnemyBase();
			if (m_AttackTargetUnit != null) {
                unit.targetLocked = m_AttackTargetUnit;
				unit.MoveTo(Vector3.zero);
				if (skillSummonUnits != null) {
					_Summon();
					summonEnable = true;
				}
				return true;
			}
			
			m_AttackTargetUnit = _CanAttckEnemyTurret();
			if (m_AttackTargetUnit != null) {
                unit.targetLocked = m_AttackTargetUnit;
				unit.MoveTo(Vector3.zero);
				if (skillSummonUnits != null) {
					_Summon();
					summonEnable = true;
				}
				return true;
			}

			if (isFirst && skillGuardModule != null) {
				unit.MoveTo(Vector3.zero);
				if (skillSummonUnits != null) {
					_Summon();
					summonEnable = true;
				}
				return true;
			}
		}

		summonEnable = false;
		unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1f));

		return true;
	}
	
	/// <summary>
	/// Decides on the first enemy that passes the validity and distance filters only, comparing y
	/// distance against the range scaled by searchDisFactor.
	/// </summary>
	protected bool _TargetInRange(float searchRange) {
		float searchRange2 = searchRange * searchDisFactor;
		var chlUnit = VS2BattleMain.instance.chlUnits[1 - player][channel];
		foreach (var mm in chlUnit) {
			if (!mm.unit.isValid) {
				continue;
			}
            if (Mathf.Abs(mm.unit.position.y) > VSConst.battleVSFaraway) {
                continue;
            }
			// 距离计算必须一致
			float dis = Mathf.Abs(mm.unit.position.y - unit.position.y);
			if (dis < searchRange2) {
				return true;
			}
			else {
				return false;
			}
		}
		return false;
	}

	protected virtual void _Summon() {
		for (int ii = 0; ii < skillSummonUnits.Count; ii++) {
			skillSummonUnits[ii].Summon();
		}
	}

	/// <summary>
	/// Walks its own lane list in order, ignoring invalid units, units beyond 2000 in |y| and guard
	/// units. Another unit listed before this one makes it not first. A unit after this one within
	/// 300 in y also makes it not first. Otherwise it is first, including when nothing follows.
	/// </summary>
	protected bool IsFirst() {
		if (_timer > 0) {
			return _isFirst;
		}

		_timer = 0.75f;
		bool bFindFirst = false;
		var chlUnit = VS2BattleMain.instance.chlUnits[player][channel];
		foreach (var mm in chlUnit) {
			if (mm == null || mm.unit == null) {
				continue;
			}

			if (!mm.unit.isValid) {
				continue;
			}

			if (Mathf.Abs(mm.unit.position.y) > 2000) {
				continue;
			}

			if (mm == this) {
				bFindFirst = true;
				continue;
			}

			if (mm.unit.unitName.EndsWith("_Guard") || mm.unit.unitName.EndsWith("_ShootGuard")) {
				continue;
			}

			if (!bFindFirst) {
				_isFirst = false;
				return _isFirst;
			}

			if (Mathf.Abs(unit.position.y - mm.unit.position.y) < 300) {
				_isFirst = false;
				return _isFirst;
			}
			_isFirst = true;
			return _isFirst;
		}
		_isFirst = true;
		return _isFirst;
	}
}
