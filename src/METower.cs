/*
 * Places enemy towers at mission start and reports how many were destroyed for a quest check.
 * OnStart builds them on all three chl values or only on chl 1. Each tower takes the mission's
 * level, star and faction, gets a VSUnitAI_Tower initialised with 1, and is registered in
 * chlUnits[1] and kept in towerList.
 */
using UnityEngine;
using System.Collections.Generic;

class METower : MissionEvent{
    bool onAllChl;
    string towerName;

    List<Unit> towerList = new List<Unit>();

    public override void OnStart(VSMissionData.Mission mission, string paramStr){
        string[] paramStrs = paramStr.Split(',');
        //unit_name,chl
        towerName = paramStrs[1];
        onAllChl = paramStrs[2]=="yes";
        if (onAllChl) {
            towerList.Add(_CreateTower(0, mission));
            towerList.Add(_CreateTower(1, mission));
            towerList.Add(_CreateTower(2, mission));
        } else {
            towerList.Add(_CreateTower(1, mission));
        }
    }

    Unit _CreateTower(int chl, VSMissionData.Mission mission) {
        SimpleUnit t = UnitManager.CreateSimpleUnit(false, towerName, mission.level, mission.star, mission.faction);
        float posX = VSConst.battleVSmoveChannelPosX[chl];
        // Placed at y 400 facing down, the opposite of the friendly towers at negative y facing
        // up.
        t.transform.position = new Vector3(posX, 400, 0);
        t.transform.up = -Vector3.up;
        VSUnitAI_Tower ai = t.gameObject.AddComponent<VSUnitAI_Tower>();
        ai.Init(1, chl);
        VS2BattleMain.instance.chlUnits[1][chl].AddLast(ai);
        return t;
    }
        

    public override void OnUpdate(){
    }

    public override bool QuestCompleteTest(QuestType questType, int param) {
        if (questType == QuestType.EnemyTowerKill) {
            int deadCount = 0;
            foreach (var item in towerList) {
                // Counts null entries as destroyed; param 2 passes once two entries are null.
                if (item == null)
                    deadCount++;
            }
            return deadCount >= param;
        }
        return false;
    }
}
