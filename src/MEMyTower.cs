/*
 * Places friendly towers for a hold-out event and counts down 180 seconds to a win. OnStart reads
 * a tower name and whether to build on all three chl values or only chl 1. Each tower is a
 * SimpleUnit given a VSUnitAI_Tower and registered in chlUnits[0]. QuestCompleteTest counts the
 * entries of towerList that remain.
 */
using UnityEngine;
using System.Collections.Generic;

class MEMyTower : MissionEvent{
    bool onAllChl;
    string towerName;

    float timer = 180f;

    List<Unit> towerList = new List<Unit>();

    public override void OnStart(VSMissionData.Mission mission, string paramStr){
        string[] paramStrs = paramStr.Split(',');
        //unit_name,chl
        towerName = paramStrs[1];
        onAllChl = paramStrs[2]=="yes";
        if (onAllChl) {
            towerList.Add(_CreateTower(0));
            towerList.Add(_CreateTower(1));
            towerList.Add(_CreateTower(2));
        } else {
            towerList.Add(_CreateTower(1));
        }
    }

    Unit _CreateTower(int chl) {
        // Level and star come from the player fleet's base info, not from the mission.
        SimpleUnit t = UnitManager.CreateSimpleUnit(true, towerName, VSWorldData.fleet.baseInfo.level, VSWorldData.fleet.baseInfo.star, 1);
        float posX = VSConst.battleVSmoveChannelPosX[chl];
        // Placed at y -500 facing up; the enemy towers in METower sit at y 400 facing down.
        t.transform.position = new Vector3(posX, -500, 0);
        t.transform.up = Vector3.up;
        VSUnitAI_Tower ai = t.gameObject.AddComponent<VSUnitAI_Tower>();
        ai.Init(0, chl);
        VS2BattleMain.instance.chlUnits[0][chl].AddLast(ai);
        return t;
    }


    public override void OnUpdate(){
        VS2BattleMain.instance.eventTurretShieldUnlock = true;
        timer -= Time.deltaTime;
        if (timer < 0&&!VS2BattleMain.instance.isGameStop) {
            VS2BattleMain.instance.GameWin(0);
        }
        // Shows whole seconds left, truncated, so 12.7 displays as 12.
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventHoldMinutes", (int)timer);
    }

    public override bool QuestCompleteTest(QuestType questType, int param) {
        if (questType == QuestType.TowerLive) {
            int aliveCount = 0;
            foreach (var item in towerList) {
                // Counts non-null entries; param 2 passes while at least two remain.
                if (item != null)
                    aliveCount++;
            }
            return aliveCount >= param;
        }
        return false;
    }
}
