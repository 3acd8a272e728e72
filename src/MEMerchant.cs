/*
 * Mission event that spawns waves of three merchant units after an initial delay, one wave every
 * interval seconds, and counts how many reach the far side and how many are destroyed. OnStart
 * reads its settings from a comma-separated string and starts the spawning coroutine on the battle
 * main object. That coroutine stops when the game stops or when maxWave waves have spawned.
 * OnMerchantArrive and OnMerchantDead are handed to each merchant's AI as callbacks. OnUpdate
 * reads the two counters to append quest text, and it calls GameWin once 15 merchants are dead.
 */
using System.Collections;
using UnityEngine;

class MEMerchant : MissionEvent
{
    VSMissionData.Mission _mission;
    protected float interval = 30;
    protected float delay = 10;
    float genPosY;
    int deadCount;
    int passCount;
    int maxWave;
    int curWave;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        // Field 0 is not read here. Fields 1 to 4 are spawn height, seconds between waves, seconds
        // before the first wave and the wave limit, for example "x,120,30,10,5".
        var paramList = paramStr.Split(',');
        _mission = mission;
        genPosY = float.Parse(paramList[1]);
        interval = float.Parse(paramList[2]);
        delay = float.Parse(paramList[3]);
        maxWave = int.Parse(paramList[4]);
        // The coroutine runs on the battle singleton, so it lives only as long as that object
        // does.
        VS2BattleMain.instance.StartCoroutine(GenMerchant());
    }

    public override void OnUpdate()
    {
        VS2BattleMain.instance.eventTurretShieldUnlock = true;
        // The same 15 drives the remaining-count text below as 15 - deadCount, so with 4 dead it
        // shows 11.
        if (deadCount >= 15 && !VS2BattleMain.instance.isGameStop)
        {
            VS2BattleMain.instance.GameWin(0);
        }
        VS2BattleMain.instance.uiPlay.textQuestInfo.text +=
            CibaLocalization.FormatScene("EventMerchantDeadCount", deadCount);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text +=
            CibaLocalization.FormatScene("EventMerchantPassCount", passCount);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text +=
            CibaLocalization.FormatScene("EventMerchantNeedPassCount", 15 - deadCount);
    }

    public override bool QuestCompleteTest(QuestType questType, int param)
    {
        if (questType == QuestType.MerchantPass)
        {
            return passCount < param;
        }
        return false;
    }

    void OnMerchantArrive()
    {
        passCount += 1;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventMerchantArrive");
    }

    void OnMerchantDead()
    {
        deadCount += 1;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventMerchantDead");
    }

    IEnumerator GenMerchant()
    {
        yield return new WaitForSeconds(delay);
        // Each pass spawns one wave. A maxWave of 0 or less means no limit, so only the game
        // stopping ends the loop.
        while (true)
        {
            if (VS2BattleMain.instance.isGameStop)
                break;
            _Build(Vector3.zero);
            // The two side merchants are offset by 200 units along the directions that AngleToDir
            // returns for 135 and -135 degrees.
            _Build(CibaDir2D.AngleToDir(135) * 200);
            _Build(CibaDir2D.AngleToDir(-135) * 200);
            curWave++;
            if (maxWave > 0 && curWave >= maxWave)
            {
                break;
            }
            yield return new WaitForSeconds(interval);
        }
    }

    void _Build(Vector3 offset)
    {
        var vs = VS2BattleMain.instance;
        var unitAI = (VSUnitAI_Merchant)vs.CreateUnitOther(1, "Alien_Merchant", _mission.level, _mission.star, typeof(VSUnitAI_Merchant));
        // Start is 300 units beyond the left edge and end is 300 units beyond the right edge. The
        // end keeps only the offset's y, so the three merchants keep their vertical spacing but
        // share one end x.
        var startPos = new Vector3(-VSConst.battleFieldHalfX - 300, genPosY, 0) + offset;
        var endPos = new Vector3(VSConst.battleFieldHalfX + 300, genPosY + offset.y, 0);
        unitAI.SetMerchant(startPos, endPos, OnMerchantArrive, OnMerchantDead);
    }
}
