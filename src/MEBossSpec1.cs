/*
 * Spawns the same boss group wave after wave: a boss in chl 1 with two medic units in chl 0 and 2
 * bound to it. OnStart reads interval, delay, wave limit and a hard flag, then starts GenBoss.
 * Between waves GenBoss waits the interval, then for no living bosses, then half a second. Only
 * the boss enters bossList, so OnUpdate's death count and GetBossCount cover one boss per wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class MEBossSpec1 : MissionEvent{
    int maxWave;
    int curWave;
    int deadCount;
    int level;
    int star;
    bool hard;
    protected float interval=30f;
    protected float delay=10f;
    int genChl=-1;

	List<Unit> bossList=new List<Unit>();

    /// <summary>
    /// Each wave has exactly one boss, so the total equals maxWave.
    /// </summary>
    public override int GetBossCount() {
        return maxWave;
    }

    public override void OnStart(VSMissionData.Mission mission,string paramStr){
        level = mission.level;
        star = mission.star;
        string[] paramStrs=paramStr.Split(',');
        interval=float.Parse(paramStrs[1]);
        delay=float.Parse(paramStrs[2]);
        maxWave=int.Parse(paramStrs[3]);
        // Field 4 set to "yes" picks the "Alien_Boss1c" unit; anything else picks "Alien_Boss1b".
        hard = paramStrs[4] == "yes";
        VS2BattleMain.instance.StartCoroutine(GenBoss());
    }

    public override void OnUpdate() {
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
            _CreateBoss();
            // Unlike the other boss events, this message has no parameter to turn it off.
            CibaMsgScrollManager.ShowSceneMsgWithKey("EventBoss");
            ++curWave;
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

	private void _CreateBoss() {
		VS2BattleMain m=VS2BattleMain.instance;
        VSPlayerUnitInfo info1= new VSPlayerUnitInfo();
        info1.name = hard ? "Alien_Boss1c" : "Alien_Boss1b";
        info1.level = level;
        info1.star = star;
        Unit boss=m.CreateUnitBossEnemy1(info1, 1,0,0);
    	bossList.Add(boss);

        VSPlayerUnitInfo info2 = new VSPlayerUnitInfo();
        info2.name = "Alien_MedicToBoss";
        info2.level = level;
        info2.star = star;
        // Each medic is bound through SetBoss to the boss created just above, so the boss must be
        // created first.
        VSUnitAI_MedicToBoss medic0 = m.CreateUnitBossEnemy1(info2, 0, 0, 0).GetComponent<VSUnitAI_MedicToBoss>();
        medic0.SetBoss(boss);
        VSUnitAI_MedicToBoss medic2 = m.CreateUnitBossEnemy1(info2, 2, 0, 0).GetComponent<VSUnitAI_MedicToBoss>();
        medic2.SetBoss(boss);
    }
}
