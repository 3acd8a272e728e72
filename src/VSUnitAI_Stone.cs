/*
 * Summoner that casts its "Stone" skill 5 seconds after Init, then every 15 seconds, always aimed
 * forward.
 */
using UnityEngine;
using DG.Tweening;

public class VSUnitAI_Stone : VSUnitAI_Summoner
{
	public float timer;
	Skill StoneSkill;

	
	public override void Init(SimpleUnitBase enemyBase, int player, int chl)
	{
		base.Init(enemyBase, player, chl);
		StoneSkill = unit.skillList.Get("Stone");
		DOVirtual.DelayedCall(5, () => {
			StoneSkill.Cast();
		});
	}
	
	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn) {
		// timer defaults to 0, so the first update also casts.
		timer -= Time.deltaTime;
		if (timer <= 0) {
			timer = 15;
			StoneSkill.Cast();
		}
		unit.AimTo(new Vector3(0, 0, 1));
		return true;
	}
}
