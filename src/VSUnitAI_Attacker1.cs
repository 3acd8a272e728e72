/*
 * Summoned escort for a VSUnitAI_Super. On Init or Reinit it records its offset from the summoner,
 * takes a large defence buff and fades in over 0.5 seconds, and the buff is removed when the fade
 * completes. While the summoner exists and has summonEnable off, it keeps within 100 units of the
 * summoner's y plus offset. It advances when behind, holds and fires when ahead, and matches the
 * summoner's speed in between.
 */
using UnityEngine;

public class VSUnitAI_Attacker1 : VSUnitAI_Summoned
{
	Vector3 initOffset;
	tk2dSprite sprite;
	VSUnitAI_Super SuperSummoner;

	void _OnUpdateAlpha(float v) {
		if (sprite != null) {
			sprite.color = CibaColor.Alpha(sprite.color, v);
		}
	}
	
	void _OnCompleteAlpha() {
		sprite.color = CibaColor.Alpha(sprite.color, 1f);
		// Takes back exactly the 999999 added in Init or Reinit, so the unit is nearly unhittable
		// only while fading in.
		unit.defenceBuffAdd -= 999999;
	}
	
	public override void Init(SimpleUnitBase enemyBase, int player, int chl, VSUnitAI_Summoner summoner)
	{
		base.Init(enemyBase, player, chl, summoner);
		// The summoner must be a VSUnitAI_Super, or this cast throws.
		SuperSummoner = (VSUnitAI_Super)summoner;
		initOffset = unit.position - summoner.unit.position;
		unit.defenceBuffAdd += 999999;
		sprite = GetComponent<tk2dSprite>();
		// Cancels a fade still running on this object before starting a new one.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f
			, "onupdate", "_OnUpdateAlpha"
			, "oncomplete", "_OnCompleteAlpha"));
	}

	public override void Reinit(SimpleUnitBase enemyBase, int player, int chl, VSUnitAI_Summoner summoner)
	{
		base.Reinit(enemyBase, player, chl, summoner);
		SuperSummoner = (VSUnitAI_Super)summoner;
		initOffset = unit.position - summoner.unit.position;
		unit.defenceBuffAdd += 999999;
		sprite = GetComponent<tk2dSprite>();
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f
			, "onupdate", "_OnUpdateAlpha"
			, "oncomplete", "_OnCompleteAlpha"));
	}

	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn) {
		if (_summoner == null || _summoner.unit == null) {
			return base.CmdUpdate_VSMove(cmd, firstIn);
		}
		// While the summoner is holding and summoning, normal movement logic drives this unit.
		if (SuperSummoner.summonEnable) {
			return base.CmdUpdate_VSMove(cmd, firstIn);
		}
		int adj = 0;
		// adj -1 means behind the band in the direction of travel, and 1 means ahead of it. With
		// moveEndPosY of 0, adj stays 0.
		if (moveEndPosY > 0) {
			if (unit.position.y < _summoner.unit.position.y + initOffset.y - 100f) {
				adj = -1;
			}
			else if (unit.position.y > _summoner.unit.position.y + initOffset.y + 100f) {
				adj = 1;
			}
		}
		else if (moveEndPosY < 0) {
			if (unit.position.y > _summoner.unit.position.y + initOffset.y + 100f) {
				adj = -1;
			}
			else if (unit.position.y < _summoner.unit.position.y + initOffset.y - 100f) {
				adj = 1;
			}
		}
		Vector3 sv = _summoner.unit.position - unit.position;
		if (adj < 0) {
			unit.engine.moveSpeedBuffAdd = 0;
			unit.MoveTo(new Vector3(unit.position.x, moveEndPosY, 1f));
			unit.Fire(FireControl.Release);
		}
		else if (adj > 0) {
            unit.engine.moveSpeedBuffAdd = 0;
			m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance); 
			if (m_AttackTargetUnit != null) {
				unit.MoveTo(Vector3.zero);
				unit.targetLocked = m_AttackTargetUnit;
				unit.Fire(FireControl.Hold);
			}
			else {
				Unit bu;
				m_AttackTargetUnit = bu = _CanAttckEnemyBase();
				if (bu != null) {
					unit.MoveTo(Vector3.zero);
					unit.targetLocked = m_AttackTargetUnit;
					unit.Fire(FireControl.Hold);
				}
				else {
					m_AttackTargetUnit = _CanAttckEnemyTurret();
					if (m_AttackTargetUnit != null) {
						unit.MoveTo(Vector3.zero);
						unit.targetLocked = m_AttackTargetUnit;
						unit.Fire(FireControl.Hold);
					}
					else {
						unit.MoveTo(Vector3.zero);
						unit.Fire(FireControl.Release);
						unit.FaceTo(moveEndPosY > 0 ? Vector3.up : Vector3.down);
					}
				}
			}
		}
		else {
            // The speed buff equals the difference between the two speeds, so this unit moves at
            // the summoner's speed while inside the band.
            unit.engine.moveSpeedBuffAdd = _summoner.unit.engine.moveSpeed - unit.engine.moveSpeed;
			unit.MoveTo(new Vector3(unit.position.x, moveEndPosY, 1f));
			unit.Fire(FireControl.Release);
		}
		return true;
	}
}
