/*
 * Spawns waves of a configured boss unit for a mission. OnStart reads the comma-separated
 * parameters and starts the GenBoss coroutine on VS2BattleMain. GenBoss spawns a wave, then waits
 * the interval and until VSUnitAI_Boss.bossCount reaches zero before the next one. Each spawn runs
 * through _CreateBoss and adds its units to bossList, which OnUpdate prunes every frame while
 * counting deaths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class MEBoss : MissionEvent{
    bool genInAll;
    int count;
    int maxWave;
    int curWave;
    int deadCount;
    VSPlayerUnitInfo infoBoss=new VSPlayerUnitInfo();
    protected float interval=30f;
    protected float delay=10f;
    bool showMsg=true;

	List<Unit> bossList=new List<Unit>();

    /// <summary>
    /// Planned boss total across all waves: count per chl, times three chl values when genInAll,
    /// times maxWave. For example, count 2 on all chl values over 4 waves gives 24. With maxWave 0
    /// the product is 0.
    /// </summary>
    public override int GetBossCount() {
        return genInAll?3*count*maxWave:count*maxWave;
    }

    public override void OnStart(VSMissionData.Mission mission,string paramStr){
        string[] paramStrs=paramStr.Split(',');
        //all,unit_id
        genInAll=paramStrs[2]=="yes";
        infoBoss.name=paramStrs[1];
        infoBoss.level=mission.level;
        infoBoss.star=mission.star;
        // Field 2 is the per-chl count; genInAll is then taken from field 3 on the next line.
        count=int.Parse(paramStrs[2]);
        genInAll=paramStrs[3]=="yes";
        interval=float.Parse(paramStrs[4]);
        delay=float.Parse(paramStrs[5]);
        maxWave=int.Parse(paramStrs[6]);
        // Field 7 is optional, and only an explicit "no" silences the wave message.
        if(paramStrs.Length>=8&&paramStrs[7]=="no"){
            showMsg=false;
        }
        VS2BattleMain.instance.StartCoroutine(GenBoss());
    }

    public override void OnUpdate() {
        // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
        for (int i=bossList.Count-1; i >= 0; i--) {
            if (bossList[i]==null||bossList[i].curHp<=0) {
                bossList.RemoveAt(i);
                ++deadCount;
            }
        }
    }

    private IEnumerator GenBoss() {
        yield return new WaitForSeconds(delay);
        while (true) {
            if(VS2BattleMain.instance.isGameStop){
                break;
            }
			if (genInAll) {
				VS2BattleMain.instance.StartCoroutine(_CreateBoss(0));
				VS2BattleMain.instance.StartCoroutine(_CreateBoss(1));
				VS2BattleMain.instance.StartCoroutine(_CreateBoss(2));
			} else {
				VS2BattleMain.instance.StartCoroutine(_CreateBoss(1));
			}
            if(showMsg){
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventBoss");
            }
            ++curWave;
            // The limit is checked before waiting, so the last wave ends the coroutine at once. A
            // maxWave of 0 or less never breaks here, and waves go on until isGameStop.
            if(maxWave>0&&curWave>=maxWave){
                break;
            }
            yield return new WaitForSeconds(interval);
            yield return new WaitUntil(()=>{
                return VSUnitAI_Boss.bossCount==0;
            });
            yield return new WaitForSeconds(0.5f);
        }
    }

	private IEnumerator _CreateBoss(int chl) {
        // The zero-second wait defers spawning to a later frame instead of running inside
        // GenBoss's own step.
        yield return new WaitForSeconds(0);
		VS2BattleMain m=VS2BattleMain.instance;
		for (int i=0; i < count; ++i) {
			Unit boss=m.CreateUnitBossEnemy1(infoBoss, chl,0,0);
			bossList.Add(boss);
		}
	}
}
