/*
 * Spawns waves of elite units in a layout chosen by the numeric genWay code. OnStart parses the
 * unit name, count, genWay, timing and wave limit, then starts GenBoss. Each wave starts one or
 * more _CreateElite coroutines. These spawn count regular units in a chl, plus extra offset units
 * once the createPosition flags are set. OnUpdate rerolls rangeNumber for genWay 1 and 2 and
 * prunes bossList. Waves wait for the interval, then for VSUnitAI_Boss.bossCount to be zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class MEElite : MissionEvent{
    /// <summary>
    /// genWay values: 1 is one random chl; 2 is a random chl plus chl 1, which may be the same; 3
    /// is all three; 4 is chl 0 with a center unit; 5 and 6 are chl 1 or 2 with a flanking pair; 7
    /// is chl 1 alone. Any other value spawns nothing but still counts as a wave.
    /// </summary>
    int genWay;
    int count;
    int maxWave;
    int curWave;
    int rangeNumber;
    int deadCount;
    /// <summary>
    /// Once set, neither flag is ever cleared, so every later wave gets the extra units too.
    /// </summary>
    bool createPosition;
    bool createPositionCenter;
    VSPlayerUnitInfo infoElite = new VSPlayerUnitInfo();
    protected float interval=30f;
    protected float delay=10f;
    bool showMsg=true;

    List<Unit> bossList = new List<Unit>();

    public override void OnStart(VSMissionData.Mission mission,string paramStr){
        string[] paramStrs=paramStr.Split(',');
        infoElite.name=paramStrs[1];
        infoElite.level=mission.level;
        infoElite.star=mission.star;
        count=int.Parse(paramStrs[2]);
        genWay=int.Parse(paramStrs[3]);
        interval=float.Parse(paramStrs[4]);
        delay=float.Parse(paramStrs[5]);
        maxWave=int.Parse(paramStrs[6]);
        if(paramStrs.Length>=8&&paramStrs[7]=="no"){
            showMsg=false;
        }
        VS2BattleMain.instance.StartCoroutine(GenBoss());
    }

    public override void OnUpdate() {
        // This is rerolled every frame. Rounding (-0.49, 2.49) gives lanes 0, 1 or 2, each about
        // a third of the time.
        rangeNumber = Mathf.RoundToInt(UnityEngine.Random.Range(-0.49f, 2.49f));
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
            if (genWay == 1)
            {
                // rangeNumber holds the value rolled by the most recent OnUpdate before this step.
                VS2BattleMain.instance.StartCoroutine(_CreateElite(rangeNumber));
            }else if (genWay == 2)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateElite(rangeNumber));
                VS2BattleMain.instance.StartCoroutine(_CreateElite(1));
            }else if (genWay == 3)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateElite(0));
                VS2BattleMain.instance.StartCoroutine(_CreateElite(1));
                VS2BattleMain.instance.StartCoroutine(_CreateElite(2));
            }else if (genWay == 4)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateElite(0));
                // The flag is set after StartCoroutine, but _CreateElite pauses at its first
                // yield. When it resumes the flag is already true, so even the first wave gets the
                // center unit.
                createPositionCenter = true;
            }else if (genWay == 5)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateElite(1));
                // Same ordering as above: the flanking pair is already enabled when the group just
                // started resumes.
                createPosition = true;
            }else if (genWay == 6)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateElite(2));
                createPosition = true;
            }else if (genWay == 7)
            {
                VS2BattleMain.instance.StartCoroutine(_CreateElite(1));
            }
            if(showMsg){
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventBoss");
            }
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

    private IEnumerator _CreateElite(int chl) {
        // This pause lets GenBoss set createPosition or createPositionCenter before the checks
        // below run.
        yield return new WaitForSeconds(0);
        VS2BattleMain m = VS2BattleMain.instance;

        for (int j = 0; j < count; ++j) {
            // Regular units go through CreateUnitEnemy1, while the extras use CreateUnitBossEnemy1
            // with offsets. For example, genWay 5 with count 2 spawns two regular units plus two
            // at offsets -150 and 150, four in all.
            Unit boss = m.CreateUnitEnemy1(infoElite, chl, 0);
            bossList.Add(boss);
        }

        if (createPosition)
        {
            Unit boss1 = m.CreateUnitBossEnemy1(infoElite, chl, -150, 0);
            Unit boss2 = m.CreateUnitBossEnemy1(infoElite, chl, 150, 0);
            bossList.Add(boss1);
            bossList.Add(boss2);
        }

        if (createPositionCenter)
        {
            Unit boss = m.CreateUnitBossEnemy1(infoElite, chl, 0, 0);
            bossList.Add(boss);
        }
    }
}
