/*
 * Represents one player's base in a versus battle. Init places it in the middle channel on that
 * player's side, turns it 180 degrees for player 1, and spawns three simple units, one per
 * channel; the base takes its hp from the first of these units. Update watches curHp, and on the
 * first frame it reaches zero it reports the loss through VS2BattleMain and starts five staggered
 * explosions. SetDestroy plays the same explosions without reporting the loss.
 */
using UnityEngine;
using System;
using System.Collections;
using Define;

public class BaseHull : MonoBehaviour {

	[HideInInspector]
	public int hp;

	[HideInInspector]
	public int curHp;

	[HideInInspector]
	public int playerId;

	[HideInInspector]
	public int faction;

	/// <summary>
	/// Set by the first death or by SetDestroy, so Update calls BaseDestroy at most once and never
	/// after SetDestroy.
	/// </summary>
	private bool _destroyed = false;

	[HideInInspector]
	public SimpleUnitBase[] unitBase = new SimpleUnitBase[3];

	void Update () {
		if (!_destroyed && curHp <= 0) {
			_destroyed = true;
			VS2BattleMain.instance.BaseDestroy(playerId);
			for (int i=0;i<5;i++) {
				StartCoroutine (_ExplodeEffect (i,5));
			}
		}
	}

	public void SetDestroy() {
		_destroyed = true;
		curHp = 0;
		for (int i=0;i<5;i++) {
			StartCoroutine (_ExplodeEffect (i,5));
		}
	}

	public void LockTurretShield(bool locked) {
		for (int i=0;i<3;i++) {
			unitBase [i].LockTurretShield (locked);
		}
	}

	/// <summary>
	/// After a random 0 to 0.5 s delay, places one explosion inside the collider bounds. i picks
	/// which of count equal strips along x the explosion falls in. Example: with min.x -5,
	/// extents.x 5 and count 5, the strips are 2 wide, so i = 1 lands between -3 and -1.
	/// </summary>
	private IEnumerator _ExplodeEffect(int i, int count) {
		yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 0.5f));
		Vector3 pos = Vector2.zero;
		Bounds bound = GetComponent<Collider2D> ().bounds;
		pos.x = UnityEngine.Random.Range( bound.min.x + i*2*bound.extents.x/count, bound.min.x + (i + 1)*2*bound.extents.x/count );
		pos.y = UnityEngine.Random.Range( bound.min.y, bound.max.y ) ;
		pos.z = 0;
		EffectManager.CreateEffect ("Explode", "VeryLarge", Color.white, Common.factions[faction].style, pos, null);
	}

	public void Init(int playerId, int faction, string unitName, int level, int star, string turretName, int turretLevel, int turretStar){
		// Player 0 sits at negative y and player 1 at positive y, both in channel index 1.
		this.transform.position = new Vector3( VSConst.battleVSmoveChannelPosX[1], playerId == 0 ? -VSConst.battleVSBasePosY: VSConst.battleVSBasePosY, 0 );
		this.transform.eulerAngles = playerId == 0 ? new Vector3 (0, 0, 0) : new Vector3 (0, 0, 180);
		this.gameObject.layer = LayerManager.GetLayer (playerId).unitLayer;
		this.faction = faction;
		this.playerId = playerId;

		for (int i=0;i<3;i++) {
			unitBase [i] = UnitManager.CreateSimpleUnitNoReg (playerId,unitName,level,star,faction);
			unitBase [i].transform.position = new Vector3 (VSConst.battleVSmoveChannelPosX [i], playerId == 0 ? -VSConst.battleVSBasePosY : VSConst.battleVSBasePosY, 0);
			unitBase [i].transform.eulerAngles = playerId == 0 ? new Vector3 (0, 0, 0) : new Vector3 (0, 0, 180);
			unitBase [i].Init (this, playerId, faction, turretName, turretLevel, turretStar, i);
		}
		// The base copies the hp of the channel-0 unit, and curHp starts full.
		hp = unitBase [0].hp;
		curHp = hp;
	}
}
