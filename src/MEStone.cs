/*
 * Mission event that spawns waves of three stone units after a delay, one wave every interval
 * seconds. It stops when the game stops or after maxWave waves. Its settings come from a
 * comma-separated string in OnStart, and the spawn loop runs as a coroutine on the battle main
 * object.
 */
using System.Collections;
using UnityEngine;

class MEStone : MissionEvent
{
    VSMissionData.Mission _mission;
    protected float interval = 30;
    protected float delay = 10;
    float genPosY;
    int waveCount;
    int maxWave;
    int curWave;
    int buildCount;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        var paramList = paramStr.Split(',');
        _mission = mission;
        // Field 0 is not read. Fields 1 to 4 are seconds between waves, seconds before the first
        // wave, the wave limit and a build count.
        interval = float.Parse(paramList[1]);
        delay = float.Parse(paramList[2]);
        maxWave = int.Parse(paramList[3]);
        buildCount = int.Parse(paramList[4]);
        VS2BattleMain.instance.StartCoroutine(GenStone());
    }

    public override void OnUpdate()
    {
    }

    void OnStoneArrive()
    {
        waveCount += 1;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventStoneArrive");
    }


    IEnumerator GenStone()
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            if (VS2BattleMain.instance.isGameStop)
                break;
            _Build(Vector3.zero);
            _Build(CibaDir2D.AngleToDir(135) * 200);
            _Build(CibaDir2D.AngleToDir(-135) * 200);
            curWave++;
            // A maxWave of 0 or less leaves the loop running until the game stops.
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
        var unitAI = (VSUnitAI_Stone)vs.CreateUnitOther(1, "StonePlayer", _mission.level, _mission.star, typeof(VSUnitAI_Stone));
        // The spawn x is movement channel 0's x scaled by 1.55, plus the offset.
        unitAI.transform.position = new Vector3(VSConst.battleVSmoveChannelPosX[0] * 1.55f, genPosY, 0) + offset;
        var endPos = new Vector3(VSConst.battleVSmoveChannelPosX[2] * 1.55f, genPosY + offset.y, 0);
    }
}
