using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle: two bases facing each other across three lanes, each side's yard of units paid
/// from recovering points, the units of each lane, and the clock. A side wins when the other's
/// base is destroyed; when time runs out, the side whose base holds more of its hp wins. The enemy
/// builds through its commander; the mission's events run alongside.
/// </summary>
class VS2BattleMain : MonoBehaviour
{
    public static VS2BattleMain instance;

    /// <summary>
    /// Set when the battle could not be set up.
    /// </summary>
    public static bool initFail;

    public VS2BattlePlayUI uiPlay;

    /// <summary>
    /// Each side's base, player 0's first.
    /// </summary>
    public BaseHull[] unitBase = new BaseHull[2];

    /// <summary>
    /// The battle's length in seconds.
    /// </summary>
    public int gameTime = 300;

    [HideInInspector]
    public float gameTimer;

    [HideInInspector]
    public bool isGameStop;

    public CibaLinkedList<VSUnitAI>[][] chlUnits;
    public VS2ChannelCapture[] channelCaptures;
    public VS2PlayerBuilding player0Building;
    public VS2PlayerBuilding player1Building;
    public VS3PlayerAI enemyAi;

    /// <summary>
    /// The reward the battle gives, which the reward screen grants: the mission's pay on a win and
    /// what the battle brought in; a chest and the video's double reward come with a win.
    /// </summary>
    [HideInInspector]
    public int passMoney;

    [HideInInspector]
    public int moneyBattleGet;

    [HideInInspector]
    public int billBattleGet;

    [HideInInspector]
    public int productPointBattleGet;

    [HideInInspector]
    public int partFragmentCountBattleGet;

    [HideInInspector]
    public int partBattleGet;

    [HideInInspector]
    public int blueprintBattleGet;

    [HideInInspector]
    public bool hasChest;

    [HideInInspector]
    public bool doubleRewardGotton;

    /// <summary>
    /// Set by mission events that keep the turrets' shields unlocked.
    /// </summary>
    [HideInInspector]
    public bool eventTurretShieldUnlock;

    VSMissionData.Mission _mission;
    List<MissionEvent> _events = new List<MissionEvent>();

    void Awake()
    {
        instance = this;
        initFail = false;
        CibaLocalization.sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        Common.Init();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
            Common.isInBattle = false;
            Common.pause = false;
        }
    }

    void Start()
    {
        initFail = true;
        Common.isInBattle = true;
        Common.pause = false;
        BulletManager.Init();
        UnitManager.Init();

        _mission = VSMissionDefine.missionData.Get(VSSetting.missionSelect);
        PlayerData.player[1] = _EnemyOf(_mission);
        PlayerData.player[0].CalcGlobal();

        chlUnits = new CibaLinkedList<VSUnitAI>[2][];
        for (int p = 0; p < 2; p++)
        {
            chlUnits[p] = new CibaLinkedList<VSUnitAI>[3];
            for (int i = 0; i < 3; i++)
            {
                chlUnits[p][i] = new CibaLinkedList<VSUnitAI>();
            }
            PlayerData data = PlayerData.player[p];
            VSPlayerUnitInfo turret = data.fleet.GetTurretInfo(data.fleetInUse.turretInUse) ?? new VSPlayerUnitInfo();
            unitBase[p].Init(p, data.faction, data.fleet.baseInfo.unitName, data.fleet.baseInfo.level, data.fleet.baseInfo.star,
                turret.name, turret.level, turret.star);
        }

        channelCaptures = new VS2ChannelCapture[3];
        for (int i = 0; i < 3; i++)
        {
            channelCaptures[i] = new VS2ChannelCapture(i);
        }

        player0Building = new VS2PlayerBuilding(0, PlayerData.player[0].GetUnitInfosInUse());
        player1Building = new VS2PlayerBuilding(1, PlayerData.player[1].GetUnitInfosInUse());
        uiPlay.Init(player0Building, _SkillOf(0));
        enemyAi = new VS3PlayerAI(player1Building, _SkillOf(1), _mission.aiPreference);

        foreach (KeyValuePair<string, string> e in _mission.events)
        {
            MissionEvent me = (MissionEvent)Activator.CreateInstance(Type.GetType(e.Key));
            me.OnStart(_mission, e.Value);
            _events.Add(me);
        }
        initFail = false;
    }

    /// <summary>
    /// The mission's enemy: its fleet at the mission's level and star.
    /// </summary>
    static PlayerData _EnemyOf(VSMissionData.Mission mission)
    {
        VSPlayerFleet fleet = new VSPlayerFleet();
        fleet.baseInfo = new VSPlayerUnitInfo { name = mission.baseName, level = mission.level, star = mission.star };
        fleet.turrets.Add(new VSPlayerUnitInfo { name = mission.turretName, level = mission.level, star = mission.star });
        foreach (string name in mission.units)
        {
            fleet.units.Add(new VSPlayerUnitInfo { name = name, level = mission.level, star = mission.star });
        }
        VSFleetInUse inUse = new VSFleetInUse { unitInUse = mission.units, turretInUse = mission.turretName, skillInUse = mission.skillName };
        return new PlayerData { playerId = 1, faction = mission.faction, fleet = fleet, fleetInUse = inUse };
    }

    /// <summary>
    /// The side's skill in use, at its base's level and star, cast through the centre part of its
    /// base; null when it has none.
    /// </summary>
    Skill _SkillOf(int player)
    {
        PlayerData data = PlayerData.player[player];
        if (string.IsNullOrEmpty(data.fleetInUse.skillInUse))
        {
            return null;
        }
        Unit caster = unitBase[player].unitBase[1];
        Skill skill = Skill.Create(data.fleetInUse.skillInUse, caster, null, data.fleet.baseInfo.level, data.fleet.baseInfo.star);
        caster.skillList.Add(skill);
        return skill;
    }

    public Unit CreateUnitPlayer0(VSPlayerUnitInfo info, int chl, float yOffset)
    {
        return _CreateUnit(0, info, chl, 0f, yOffset).unit;
    }

    public Unit CreateUnitEnemy1(VSPlayerUnitInfo info, int chl, float yOffset)
    {
        return _CreateUnit(1, info, chl, 0f, yOffset).unit;
    }

    public Unit CreateUnitBossEnemy1(VSPlayerUnitInfo info, int chl, float xOffset, float yOffset)
    {
        return _CreateUnit(1, info, chl, xOffset, yOffset).unit;
    }

    /// <summary>
    /// A unit that an event brings into the side's centre lane, with the given controller, left
    /// out of the enemy commander's counts; the event places it.
    /// </summary>
    public VSUnitAI CreateUnitOther(int player, string unitName, int level, int star, Type aiType)
    {
        VSUnitAI ai = _CreateUnit(player, new VSPlayerUnitInfo { name = unitName, level = level, star = star }, 1, 0f, 0f, aiType);
        ai.isOtherUnit = true;
        return ai;
    }

    public VSUnitAI CreateUnitPlayer0Other(string unitName, int level, int star, Type aiType)
    {
        return CreateUnitOther(0, unitName, level, star, aiType);
    }

    /// <summary>
    /// A unit summoned at a point into the side's lane; a summoned one keeps its summoner.
    /// </summary>
    public VSUnitAI CreateUnitSummoned(int player, VSUnitAI_Summoner summoner, VSPlayerUnitInfo info, int chl, Vector3 position)
    {
        VSUnitAI ai = _CreateUnit(player, info, chl, 0f, 0f);
        ai.transform.position = position;
        VSUnitAI_Summoned summoned = ai as VSUnitAI_Summoned;
        if (summoned != null && summoner != null)
        {
            summoned.Init(unitBase[1 - player].unitBase[chl], player, chl, summoner);
        }
        return ai;
    }

    /// <summary>
    /// A unit of the side entering its lane at the start line, yOffset further back and xOffset
    /// aside, facing the enemy, with the controller its config names unless another is given.
    /// </summary>
    VSUnitAI _CreateUnit(int player, VSPlayerUnitInfo info, int chl, float xOffset, float yOffset, Type aiType = null)
    {
        SimpleUnit unit = UnitManager.CreateSimpleUnit(player == 0, info.name, info.level, info.star, PlayerData.player[player].faction);
        float side = player == 0 ? -1f : 1f;
        unit.transform.position = new Vector3(VSConst.battleVSmoveChannelPosX[chl] + xOffset, side * (VSConst.battleVSStartPosY + yOffset), 0f);
        unit.transform.up = Vector3.up * -side;
        VSUnitAI ai = (VSUnitAI)unit.gameObject.AddComponent(aiType ?? Type.GetType(VSUnitConfigDefine.Get(info.name).ai));
        ai.Init(unitBase[1 - player].unitBase[chl], player, chl);
        chlUnits[player][chl].AddLast(ai);
        return ai;
    }

    public void GameWin(int playerId)
    {
        if (isGameStop)
        {
            return;
        }
        isGameStop = true;
        Common.pause = true;
        if (playerId == 0)
        {
            // The mission's chest comes with its first win; an endless battle has one each time.
            passMoney = VSConst.GetMisssionRewardBase(_mission.id, VSSetting.IsHard());
            billBattleGet += _mission.bill;
            productPointBattleGet += _mission.productPoint;
            partFragmentCountBattleGet += _mission.partFragment;
            partBattleGet += _mission.part;
            blueprintBattleGet += _mission.blueprint;
            hasChest = VSSetting.isEndlessMode || !VSWorldData.missionPass.IsChestOpened(_mission.id);
            doubleRewardGotton = true;
            VSWorldData.missionPass.SetPass(_mission.id);
            VSWorldData.missionPass.Save();
        }
        uiPlay.battleEndUI.Show(playerId == 0);
    }

    public void BaseDestroy(int playerId)
    {
        GameWin(1 - playerId);
    }

    void Update()
    {
        if (initFail || isGameStop)
        {
            return;
        }
        float dt = Time.deltaTime;
        gameTimer += dt;

        for (int p = 0; p < 2; p++)
        {
            for (int i = 0; i < 3; i++)
            {
                chlUnits[p][i].RemoveAll(ai => ai == null);
            }
        }
        int[] captures = new int[2];
        for (int i = 0; i < channelCaptures.Length; i++)
        {
            channelCaptures[i].Update(dt);
            if (channelCaptures[i].curOwn != VS2ChannelCapture.Own.Neutral)
            {
                captures[channelCaptures[i].curOwn == VS2ChannelCapture.Own.Player ? 0 : 1]++;
            }
        }
        player0Building.captureSkillRecoverSpeedAdd = captures[0] * 0.05f;
        player1Building.captureSkillRecoverSpeedAdd = captures[1] * 0.05f;
        player0Building.Update(dt);
        player1Building.Update(dt);
        enemyAi.Update();

        uiPlay.textQuestInfo.text = string.Empty;
        for (int i = 0; i < _events.Count; i++)
        {
            _events[i].OnUpdate();
        }

        if (gameTimer >= gameTime)
        {
            float rate0 = (float)unitBase[0].curHp / unitBase[0].hp;
            float rate1 = (float)unitBase[1].curHp / unitBase[1].hp;
            GameWin(rate0 > rate1 ? 0 : 1);
        }
    }
}
