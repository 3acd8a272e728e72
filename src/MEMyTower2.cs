/*
 * Runs the same hold-out event as the single-tower version but builds two friendly towers per chl.
 * OnStart picks all three chl values or only chl 1 and calls _CreateTower. That method creates and
 * positions both towers, registers them in chlUnits[0] and adds them to towerList. OnUpdate counts
 * the 180-second timer down to GameWin and shows the seconds left, and QuestCompleteTest counts
 * towers still present.
 */
using UnityEngine;
using System.Collections.Generic;

class MEMyTower2 : MissionEvent{
    bool onAllChl;
    string towerName;
    SimpleUnitBase SimpleUnitBase;
    float timer = 180f;

    List<Unit> towerList = new List<Unit>();

    public override void OnStart(VSMissionData.Mission mission, string paramStr){
        string[] paramStrs = paramStr.Split(',');
        //unit_name,chl
        towerName = paramStrs[1];
        onAllChl = paramStrs[2]=="yes";
        if (onAllChl) {
            _CreateTower(0, 1);
            _CreateTower(1, 1);
            _CreateTower(2, 1);
        } else {
            _CreateTower(1, 1);
        }
    }

    /// <summary>
    /// faction is passed straight to CreateSimpleUnit; every call in OnStart uses 1.
    /// </summary>
    void _CreateTower(int chl, int faction) {
        SimpleUnit t = UnitManager.CreateSimpleUnit(true, towerName, VSWorldData.fleet.baseInfo.level, VSWorldData.fleet.baseInfo.star, faction);
        float posX = VSConst.battleVSmoveChannelPosX[chl];
        // The first tower sits at y -1000 and the second at y -400, both at the chl's x taken from
        // battleVSmoveChannelPosX.
        t.transform.position = new Vector3(posX, -1000, 0);
        t.transform.up = Vector3.up;
        VSUnitAI_Tower ai = t.gameObject.AddComponent<VSUnitAI_Tower>();
        ai.Init(0, chl);
        VS2BattleMain.instance.chlUnits[0][chl].AddLast(ai);
        // With all chl values, six towers end up listed, two per chl.
        towerList.Add(t);

        SimpleUnit t2 = UnitManager.CreateSimpleUnit(true, towerName, VSWorldData.fleet.baseInfo.level, VSWorldData.fleet.baseInfo.star, faction);
        float posX2 = VSConst.battleVSmoveChannelPosX[chl];
        t2.transform.position = new Vector3(posX2, -400, 0);
        t2.transform.up = Vector3.up;
        VSUnitAI_Tower ai2 = t2.gameObject.AddComponent<VSUnitAI_Tower>();
        ai2.Init(0, chl);
        VS2BattleMain.instance.chlUnits[0][chl].AddLast(ai2);
        towerList.Add(t2);
    }


    public override void OnUpdate(){
        // Time.deltaTime is scaled game time, so the win comes on the first frame after 180
        // seconds of it.
        timer -= Time.deltaTime;
        VS2BattleMain.instance.eventTurretShieldUnlock = true;
        if (timer < 0&&!VS2BattleMain.instance.isGameStop) {
            VS2BattleMain.instance.GameWin(0);
        }
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventHoldMinutes", (int)timer);
    }

    public override bool QuestCompleteTest(QuestType questType, int param) {
        if (questType == QuestType.TowerLive) {
            int aliveCount=0;
            foreach (var item in towerList) {
                if (item != null)
                    aliveCount++;
            }
            // For example, with six towers and param 4, the test passes while four or more entries
            // are non-null.
            return aliveCount >= param;
        }
        return false;
    }
}
