/*
 * Runs an escort event. OnStart reads a start height, interval, delay and wave limit, then starts
 * GenMerchant, which spawns three merchants per wave through _Build. Each merchant is handed
 * OnMerchantArrive and OnMerchantDead as callbacks, which raise passCount and deadCount. OnUpdate
 * turns passCount into a win and writes both counts into the quest panel, and QuestCompleteTest
 * reads deadCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Escort event: merchants are sent across the lanes in groups of three. The game is won after 15
/// arrivals, and the losses are tracked for the quest check.
/// </summary>
class MEMyMerchant : MissionEvent{
    VSMissionData.Mission _mission;
    float genPosY;
    int deadCount=0;
    int passCount=0;
    int maxWave;
    int curWave;
    protected float interval = 30f;
    protected float delay = 10f;

    public override void OnStart(VSMissionData.Mission mission, string paramStr){
        string[] paramStrs = paramStr.Split(',');
        this._mission = mission;
        genPosY =float.Parse( paramStrs[1]);
        interval = float.Parse(paramStrs[2]);
        delay = float.Parse(paramStrs[3]);
        maxWave = int.Parse(paramStrs[4]);
        VS2BattleMain.instance.StartCoroutine(GenMerchant());
    }

    public override void OnUpdate(){
        // Set again on every frame while this event runs.
        VS2BattleMain.instance.eventTurretShieldUnlock = true;
        // The isGameStop check keeps GameWin from being called again on later frames once the game
        // has stopped.
        if (passCount >= 15&&!VS2BattleMain.instance.isGameStop) {
            VS2BattleMain.instance.GameWin(0);
        }
        // These appends run every frame; the last one shows the arrivals still needed, 15 minus
        // passCount.
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventMyMerchantDeadCount", deadCount);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventMyMerchantPassCount", passCount);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventMyMerchantNeedPassCount", 15-passCount);
    }

    public override bool QuestCompleteTest(QuestType questType, int param) {
        if (questType == QuestType.MerchantDead) {
            // Passes only while deaths stay below param: with param 3, zero to two deaths pass.
            // Any other quest type gives false.
            return deadCount < param;
        }
        return false;
    }

    void OnMerchantArrive(){
        // Each arrival pays half the mission base reward, rounded down by integer division, so a
        // base of 301 pays 150.
        int money = VSConst.GetMisssionRewardBase(_mission.id, VSSetting.IsHard()) / 2;
        VS2BattleMain.instance.moneyBattleGet += money;
        string msg = CibaLocalization.FormatScene("EventMyMerchantArrive", 3,money);
        CibaMsgScrollManager.ShowMsg(msg);
        passCount++;
    }

    void OnMerchantDead(){
        deadCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventMyMerchantDead");
    }

    private IEnumerator GenMerchant() {
        yield return new WaitForSeconds(delay);
        while (true) {
            if(VS2BattleMain.instance.isGameStop){
                break;
            }
            _Build(Vector3.zero);
            // The side merchants are offset 200 units along the directions CibaDir2D.AngleToDir
            // gives for 135 and -135.
            _Build(CibaDir2D.AngleToDir(135)*200);
            _Build(CibaDir2D.AngleToDir(-135)*200);
            ++curWave;
            if(maxWave>0&&curWave>=maxWave){
                break;
            }
            yield return new WaitForSeconds(interval);
        }
    }

    void _Build(Vector3 offset){
        VS2BattleMain m = VS2BattleMain.instance;
        VSUnitAI_Merchant merchant = (VSUnitAI_Merchant)m.CreateUnitPlayer0Other("Human_Merchant",_mission.level,_mission.star,typeof(VSUnitAI_Merchant));
        // The offset moves the whole start point, but only its y part carries over to the end
        // point. All three therefore finish at the same x, scaled from chl 2's position.
        Vector3 startPos = new Vector3(VSConst.battleVSmoveChannelPosX[0] * 1.55f,genPosY) + offset;
        Vector3 endPos = new Vector3(VSConst.battleVSmoveChannelPosX[2] * 1.55f,genPosY+offset.y, 0);
        merchant.SetMerchant(startPos, endPos, OnMerchantArrive, OnMerchantDead);
    }
}
