/*
 * Light attacker AI. It keeps a valid target, or else picks the first fitting enemy in its lane,
 * then the enemy base, then a turret. Beyond 1000 units it closes in along y, and within that it
 * stops, aims and fires. With no target it issues no new command.
 */
using UnityEngine;

public class VSUnitAI_Light : VSUnitAI
{
	protected Unit _DetectTargetLight(Unit curTarget) {
		if (curTarget != null && curTarget.isValid) {
			return curTarget;
		}
		var chlUnit = VS2BattleMain.instance.chlUnits[1 - player][channel];
		foreach (var mm in chlUnit) {
			if (!mm.unit.isValid) {
				continue;
			}
            if (Mathf.Abs(mm.unit.position.y) > VSConst.battleVSFaraway) {
                continue;
            }
			if (moveEndPosY > 0) {
				// Skips enemies more than 300 units behind this unit along its direction of
				// travel.
				if (mm.unit.position.y < unit.position.y - 300) {
					continue;
				}
			}
			else {
				if (mm.unit.position.y > unit.position.y + 300) {
					continue;
				}
			}
			return mm.unit;
		}
		return null;
	}
	
	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn) {
		m_AttackTargetUnit = _DetectTargetLight(m_AttackTargetUnit);
		if (m_AttackTargetUnit == null) {
			m_AttackTargetUnit = _CanAttckEnemyBase();
			if (m_AttackTargetUnit == null) {
				m_AttackTargetUnit = _CanAttckEnemyTurret();
			}
		}
		if (m_AttackTargetUnit != null) {
			if ((m_AttackTargetUnit.position - unit.position).sqrMagnitude > 1000 * 1000) {
				unit.MoveTo(new Vector3(unit.position.x, m_AttackTargetUnit.position.y, 0.5f));
			}
			else {
				unit.MoveTo(Vector3.zero);
				unit.AimTarget(m_AttackTargetUnit);
				unit.Fire(FireControl.Hold);
			}
		}
		return true;
	}
}
