/*
 * Sends waves of two kinds of friendly units on a timer. OnStart reads two unit names and counts,
 * the chl mode, interval, delay and wave limit, then starts GenWave. GenWave builds one group per
 * chosen chl each wave through _BuildGroup. Unlike the boss events, it never waits for any units
 * to die between waves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class MEMyWaves : MissionEvent{
    bool genInAll;
    int count1;
    int count2;
    int maxWave;
    int curWave;
    VSPlayerUnitInfo info1 = new VSPlayerUnitInfo();
    VSPlayerUnitInfo info2 = new VSPlayerUnitInfo();
    int genChl=-1;
    protected float interval=30f;
    protected float delay=10f;
    bool showMsg=true;

    public override void OnStart(VSMissionData.Mission mission,string paramStr){
        string[] paramStrs=paramStr.Split(',');
        info1.name=paramStrs[1];
        info1.level=mission.level;
        info1.star=mission.star;
        info2.name=paramStrs[2];
        info2.level=mission.level;
        info2.star=mission.star;
        count1=int.Parse(paramStrs[3]);
        count2=int.Parse(paramStrs[4]);
        // "yes" sends to all three chl values and "no" to a random one each wave. Any other value
        // is parsed as a fixed chl.
        if(paramStrs[5]=="yes"){
            genInAll=true;
        }else if(paramStrs[5]=="no"){
            genInAll=false;
            genChl=-1;
        }else{
            genInAll=false;
            genChl=int.Parse(paramStrs[5]);
        }
        interval=float.Parse(paramStrs[6]);
        delay=float.Parse(paramStrs[7]);
        maxWave=int.Parse(paramStrs[8]);
        if(paramStrs.Length>=10&&paramStrs[9]=="no"){
            showMsg=false;
        }
        VS2BattleMain.instance.StartCoroutine(GenWave());
    }

    public override void OnUpdate() {
    }

    private IEnumerator GenWave() {
        yield return new WaitForSeconds(delay);
        while (true) {
            if(VS2BattleMain.instance.isGameStop){
                break;
            }
			if (genInAll) {
				for (int i=0; i < 3; ++i) {
                    _BuildGroup(i);
				}
			} else {
                if(genChl==-1){
                    // The int overload of Random.Range excludes 3, giving 0, 1 or 2.
                    _BuildGroup(Random.Range(0, 3));
                }else{
                    _BuildGroup(genChl);
                }
			}
            ++curWave;
            if(maxWave>0&&curWave>=maxWave){
                break;
            }
            // The message comes after the limit check, so the final wave shows none.
            if(showMsg){
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventMyWave");
            }
            yield return new WaitForSeconds(interval);
        }
    }

	/// <summary>
	/// Spawns count1 units of the first type, then count2 of the second, all with 25 as
	/// CreateUnitPlayer0's last argument. For example, counts 3 and 2 on all chl values give 15
	/// units per wave.
	/// </summary>
	void _BuildGroup(int chl) {
		VS2BattleMain m=VS2BattleMain.instance;
		for (int i=0; i < count1; ++i) {
			m.CreateUnitPlayer0(info1, chl,25);
		}
		for (int i=0; i < count2; ++i) {
			m.CreateUnitPlayer0(info2, chl,25);
		}
	}
}
