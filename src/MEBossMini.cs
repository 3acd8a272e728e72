/*
 * Spawns waves of a configured boss unit like the plain boss event. It places one to three bosses
 * in a fixed formation per chl and can use a fixed or random chl. OnStart parses the parameters
 * and starts GenBoss. Each wave calls _CreateBoss directly, so the units appear in the same frame.
 * OnUpdate prunes dead or removed entries from bossList. Waiting for VSUnitAI_Boss.bossCount to
 * reach zero between waves can be switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class MEBossMini : MissionEvent{
    bool genInAll;
    int count;
    int maxWave;
    int curWave;
    int deadCount;
    VSPlayerUnitInfo infoBoss=new VSPlayerUnitInfo();
    protected float interval=30f;
    protected float delay=10f;
    /// <summary>
    /// -1 means a random chl is picked each wave; any other value comes from field 3.
    /// </summary>
    int genChl=-1;
    bool showMsg=true;
    bool waitNoBoss=true;

	List<Unit> bossList=new List<Unit>();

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
        count=int.Parse(paramStrs[2]);
        // Field 3 is "yes" for all three chl values or "no" for a random one each wave. Any other
        // text is parsed as a number and used as the fixed chl.
        if(paramStrs[3]=="yes"){
            genInAll=true;
        }else if(paramStrs[3]=="no"){
            genInAll=false;
            genChl=-1;
        }else{
            genInAll=false;
            genChl=int.Parse(paramStrs[3]);
        }
        interval=float.Parse(paramStrs[4]);
        delay=float.Parse(paramStrs[5]);
        maxWave=int.Parse(paramStrs[6]);
        // Optional field 7 set to "no" turns off the wait for bosses to clear; optional field 8
        // set to "no" hides the message.
        if(paramStrs.Length>=8&&paramStrs[7]=="no"){
            waitNoBoss=false;
        }
        if(paramStrs.Length>=9&&paramStrs[8]=="no"){
            showMsg=false;
        }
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
			if (genInAll) {
				_CreateBoss(0);
				_CreateBoss(1);
				_CreateBoss(2);
			} else {
				if(genChl==-1){
                    // The int overload of Random.Range excludes its upper bound, so this yields 0,
                    // 1 or 2.
                    _CreateBoss(Random.Range(0, 3));
                }else{
                    _CreateBoss(genChl);
                }
			}
            if(showMsg){
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventBoss");
            }
            ++curWave;
            if(maxWave>0&&curWave>=maxWave){
                break;
            }
            yield return new WaitForSeconds(interval);
            // With waitNoBoss false, waves come strictly every interval seconds however many
            // bosses are alive.
            if(waitNoBoss){
                yield return new WaitUntil(()=>{
                    return VSUnitAI_Boss.bossCount==0;
                });
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

	private void _CreateBoss(int chl) {
		VS2BattleMain m=VS2BattleMain.instance;
		// Offsets go in as the third and fourth arguments of CreateUnitBossEnemy1. A count of 0 or
		// below still spawns one boss, and a count above 3 matches no branch and spawns none.
		if (count <= 1) {
			Unit boss=m.CreateUnitBossEnemy1(infoBoss, chl,0,0);
			bossList.Add(boss);
		} else if (count == 2) {
			Unit boss1=m.CreateUnitBossEnemy1(infoBoss, chl, -150,0);
			Unit boss2=m.CreateUnitBossEnemy1(infoBoss, chl, 150,0);
			bossList.Add(boss1);
			bossList.Add(boss2);
		} else if (count == 3) {
			Unit boss1=m.CreateUnitBossEnemy1(infoBoss, chl, -125,0);
			Unit boss2=m.CreateUnitBossEnemy1(infoBoss, chl, 0,225);
			Unit boss3=m.CreateUnitBossEnemy1(infoBoss, chl, 125,0);
			bossList.Add(boss1);
			bossList.Add(boss2);
			bossList.Add(boss3);
		}
	}
}
