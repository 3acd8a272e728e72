/*
 * Runs a computer opponent across three channels. The constructor indexes the available units by
 * position, copies and adjusts the AI preferences, applies difficulty buffs to the building and
 * starts an opening coroutine; Update stays idle until that opening finishes. From then on it
 * counts timers down every frame. Once a second it refreshes the VS3Analysis and decides in turn
 * on a timed point grant, a skill cast, quick captures, defence of threatened channels, and big or
 * small attack waves. Most spending goes through _BuildGroup, and captures and grants shift the
 * wave timers by the time those points take to earn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * VS3 guanqia AI
 */
class VS3PlayerAI
{
    VS2PlayerBuilding building;
    BaseSkill        skill;

    /// <summary>
    /// Counts down from 1, so the analysis and every decision run about once per second rather than
    /// every frame.
    /// </summary>
    float analysisTimer;

    public VS3Analysis analysis = new VS3Analysis();


    // US 
    float[] _captureTimers = new float[3];

    /// <summary>
    /// Seconds until the next big wave; re-armed by _SetNextRushBuild and shifted when points are
    /// spent elsewhere.
    /// </summary>
    float _rushTimer;
    float _randomTimer;
    /// <summary>
    /// Points the next small harass wave spends; a big wave also needs more points than this before
    /// it fires.
    /// </summary>
    int _randomBuildPoint;

    /// <summary>
    /// Countdown to the next timed point grant and the cycle it restarts from. _cheatDelay counts
    /// postponements, so a grant is delayed at most once before it is halved instead.
    /// </summary>
    float _cheatTimer = 90;
    float _cheatCycle = 90;
    int _cheatBuildPoint;
    int _cheatDelay;

    /// <summary>
    /// Cooldown for the emergency grant used when points cannot cover a threatened channel.
    /// </summary>
    float _cheatAtRiskTimer = 60;

    public AIPreference aiPreference;

    /// <summary>
    /// Indexed by VSUnitPosition value; each slot holds indexes into building.unitInfos for units
    /// whose primary position, secondary position, or either one matches.
    /// </summary>
    List<int>[] positionUnitIdx;
    List<int>[] position2UnitIdx;
    List<int>[] positionAllUnitIdx;


    // DIY

    bool _inOpenGambit = true;

    enum OpenGambit
    {
        No = 0,
        Probing = 1,
        AllForce,
    }




    public VS3PlayerAI(VS2PlayerBuilding building, BaseSkill skill, AIPreference aiPreference)
    {
        this.building = building;
        this.skill = skill;
        this.analysisTimer = 1;

        positionUnitIdx = new List<int>[6];
        position2UnitIdx = new List<int>[6];
        positionAllUnitIdx = new List<int>[6];

        for (int i=0; i<6; ++i)
        {
            positionUnitIdx[i] = new List<int>();
            position2UnitIdx[i] = new List<int>();
            positionAllUnitIdx[i] = new List<int>();
        }

        for (int i=0; i<building.unitInfos.Count; ++i)
        {
            int pos = (int)VSUnitConfigDefine.Get(building.unitInfos[i].name).position;
            int pos2 = (int)VSUnitConfigDefine.Get(building.unitInfos[i].name).position2;

            positionUnitIdx[pos].Add(i);
            position2UnitIdx[pos2].Add(i);

            positionAllUnitIdx[pos].Add(i);
            // The second add is skipped when both positions match, so a unit appears once in the
            // combined list.
            if (pos2 != pos)
            {
                positionAllUnitIdx[pos2].Add(i);
            }
        }



        this.aiPreference = new AIPreference();
        // A fresh copy is tuned here, so the caller's preference object is left unchanged.
        this.aiPreference.cheatLevel = aiPreference.cheatLevel;
        if (VSSetting.IsHard())
        {
            this.aiPreference.cheatLevel = 4;
        }
        // Random.Range with ints excludes the maximum, so level 1 becomes 0 or 1 and any higher
        // level becomes 1 or 2; zero and negative levels are kept.
        if (aiPreference.rushLevel <= 0)
        {
            this.aiPreference.rushLevel = aiPreference.rushLevel;
        } else
        if (aiPreference.rushLevel == 1)
        {
            this.aiPreference.rushLevel = UnityEngine.Random.Range(0, 2);       //  [0,2)
        }
        else
        {
            this.aiPreference.rushLevel = UnityEngine.Random.Range(1, 3);       //  [1,3)
        }

        // Each cheat level adds 0.05 to skill recovery; level 4, as forced in hard mode, adds 0.2.
        if (this.aiPreference.cheatLevel > 0)
        {
            building.buffSkillRecoverSpeedAdd += this.aiPreference.cheatLevel * 0.05f;
        }

        if (VSSetting.IsHard())
        {
            building.recoverSpeed = 1.3f;

            building.point = 12;
        }

        // Arms the harass, rush and cheat timers before any Update runs; _SetNextRushBuild also
        // re-arms the harass timer.
        _SetNextRandomBuild(0);
        _SetNextRushBuild(0);

        
        _SetNextCheatBuild();


        _cheatAtRiskTimer = 30;     // Extra delay 



        // Each channel's capture grab first waits for 5 seconds of active play.
        for (int i=0; i<_captureTimers.Length; ++i)
        {
            _captureTimers[i] = 5;
        }

        // Update does nothing until the chosen opening coroutine clears this flag, about 3 seconds
        // later.
        _inOpenGambit = true;

        if (this.aiPreference.rushLevel <= 0)
        {
            // The coroutine runs on the battle main object because this class is not a
            // MonoBehaviour and cannot start coroutines itself.
            VS2BattleMain.instance.StartCoroutine(_OpenGambit0());
        }
        else
        {
            // For rush levels above 0, one of three openings is chosen by CibaProbability tests
            // made in turn.
            CibaProbability pb = CibaProbability.New(3);      //  1/3
            if (pb.Test(1))
            {
                VS2BattleMain.instance.StartCoroutine(_OpenGambit1());
            }
            else if (pb.Test(1))      // 1/2
            {
                VS2BattleMain.instance.StartCoroutine(_OpenGambit2());
            }
            else
            {
                VS2BattleMain.instance.StartCoroutine(_OpenGambit3());
            }
        }
    }

    void _SetNextCheatBuild()
    {
        // Random.Range(0, 2) yields 0 or 1, so leveled cheating is armed on half of the rolls. The
        // interval is drawn from 60 - cheatLevel - 4 (52 at level 4), and the grant is 12 + 3 *
        // cheatLevel (24 at level 4).
        if (aiPreference.cheatLevel >= 1 && UnityEngine.Random.Range(0, 2) == 1)
        {
            _cheatTimer = _cheatCycle = CibaRandom.GaussianDistribution(60 - aiPreference.cheatLevel - 4, 1);
            _cheatBuildPoint = 12 + 3 * aiPreference.cheatLevel;
        } else if (aiPreference.cheatLevel == 0)
        {
            _cheatTimer = _cheatCycle = CibaRandom.GaussianDistribution(30, 1);
            _cheatBuildPoint = 8;
        }
        else
        {
            // A lost roll at level 1 or more, or a negative level, parks the timer far in the
            // future with nothing to grant.
            _cheatTimer = 99999;
            _cheatBuildPoint = 0;
        }


        _cheatDelay = 0;
    }

    /// <summary>
    /// With no point delay, this draws a fresh whole-second interval for the rush level: 6 to 14,
    /// 15 to 24, or 25 to 39. A nonzero delay instead adds the seconds needed to regain that many
    /// points; a negative one, as the cheat passes, pulls the wave earlier. Either way the harass
    /// timer gets the same treatment.
    /// </summary>
    void _SetNextRushBuild(int pointDelay = 0)
    {
        if (pointDelay == 0)
        {
            switch (aiPreference.rushLevel)
            {
                case 0:
                    _rushTimer = UnityEngine.Random.Range(6, 15);    // consider 3 fail & 3 random build => 6
                    break;
                case 1:
                    _rushTimer = UnityEngine.Random.Range(15, 25);
                    break;
                case 2:
                    _rushTimer = UnityEngine.Random.Range(25, 40);
                    break;
                default:
                    _rushTimer = UnityEngine.Random.Range(6, 15);
                    break;
            }
        }
        else
        {       // 难度4设定点数 不改变规律
            _rushTimer += pointDelay / building.realRecoverSpeed;
        }

        _SetNextRandomBuild(pointDelay);
    }

    /// <summary>
    /// Rolls the harass size and sets its wait as a multiple of the time needed to earn those
    /// points. At rush level 2, with 5 points and recovery 1, the wait is 4 * 5 / 1 = 20 seconds.
    /// Levels below -1 leave both values as they were.
    /// </summary>
    void _SetNextRandomBuild(int pointDelay = 0)
    {
        if (pointDelay == 0)
        {
            int _randomBuildPointMin = 3;

            if (aiPreference.rushLevel == -1)   // level -1 更快间隔5？
            {
                _randomBuildPoint = UnityEngine.Random.Range(_randomBuildPointMin, 4); // [3,4)
                _randomTimer = 1 * _randomBuildPoint / building.realRecoverSpeed;
            } else
            if (aiPreference.rushLevel == 0)    // level 0 更快间隔5？
            {
                _randomBuildPoint = UnityEngine.Random.Range(_randomBuildPointMin, 4); // [3,4)
                _randomTimer = 2 * _randomBuildPoint / building.realRecoverSpeed;
            }
            else if (aiPreference.rushLevel == 1)     // level 1 慢一些间隔10？
            {
                _randomBuildPoint = UnityEngine.Random.Range(_randomBuildPointMin, 6);  // [3,6)
                _randomTimer = 3 * _randomBuildPoint / building.realRecoverSpeed;
            }
            else if (aiPreference.rushLevel == 2)     // level 2 最慢间隔15？
            {
                _randomBuildPoint = UnityEngine.Random.Range(_randomBuildPointMin, 8);  // [3,8)
                _randomTimer = 4 * _randomBuildPoint / building.realRecoverSpeed;
            }
        }
        else
        {
            // 设定点数
            _randomTimer += pointDelay / building.realRecoverSpeed;
        }
    }



    #region Build Common  

    /// <summary>
    /// Secondary positions count too, unless onlyMainPosition is set.
    /// </summary>
    bool _HasUnit(VSUnitPosition position, bool onlyMainPosition = false)
    {
        if (positionUnitIdx[(int)position].Count > 0)
        {
            return true;
        }
        if (position2UnitIdx[(int)position].Count > 0 && !onlyMainPosition)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Prefers a random unit whose primary position matches, falls back to secondary matches, and
    /// returns -1 when neither exists.
    /// </summary>
    int _GetUnit(VSUnitPosition position)
    {
        if (positionUnitIdx[(int)position].Count > 0)
        {
            return positionUnitIdx[(int)position][UnityEngine.Random.Range(0, positionUnitIdx[(int)position].Count)];
        }
        else if (position2UnitIdx[(int)position].Count > 0)
        {
            return position2UnitIdx[(int)position][UnityEngine.Random.Range(0, position2UnitIdx[(int)position].Count)];
        }
        return -1;
    }

    int _GetUnitFromAll(VSUnitPosition position)
    {
        if (positionAllUnitIdx[(int)position].Count > 0)
        {
            return positionAllUnitIdx[(int)position][UnityEngine.Random.Range(0, positionAllUnitIdx[(int)position].Count)];
        }
        return -1;
    }

    /// <summary>
    /// Counts here are unit counts, not points. The range includes countMax, and a position with no
    /// unit falls back to unit 0.
    /// </summary>
    int _BuildUnit(VSUnitPosition position, int channel, int countMin, int countMax = -1)
    {
        int index = _GetUnit(position);
        if (index == -1) index = 0;
        if (countMax == -1)
        {
            return building.CreateUnit(index, channel, countMin);
        }
        else
        {
            int uCount = UnityEngine.Random.Range(countMin, countMax + 1);
            return building.CreateUnit(index, channel, uCount);
        }
    }

    /// <summary>
    /// Turns a point budget into a unit count by integer division by the unit's cost: cost 2 with 3
    /// to 6 points gives 1 to 3 units. Returns 0 without building when no unit matches the
    /// position.
    /// </summary>
    int _BuildUnitPoints(VSUnitPosition position, int channel, int point, int pointMax = -1)
    {
        int index = _GetUnit(position);
        if (index < 0 || index > building.unitBuildPoint.Count - 1)
        {
            return 0;
        }
        if (pointMax == -1)
        {
            int countMin = point / building.unitBuildPoint[index];
            return building.CreateUnit(index, channel, countMin);
        }
        else
        {
            int countMin = point / building.unitBuildPoint[index];
            int countMax = pointMax / building.unitBuildPoint[index];
            int uCount = UnityEngine.Random.Range(countMin, countMax + 1);
            return building.CreateUnit(index, channel, uCount);
        }
    }

    /// <summary>
    /// Builds as many of one unit as MaxBuildCount allows, picking any unit when none matches the
    /// position.
    /// </summary>
    int _BuildUnitMax(VSUnitPosition position, int channel)
    {
        int index = _GetUnit(position);
        if (index == -1)
        {
            index = UnityEngine.Random.Range(0, building.unitInfos.Count);
        }
        return building.CreateUnit(index, channel, building.MaxBuildCount(index));
    }

    /// <summary>
    /// Spends the budget on one randomly chosen unit type; leftover points below that unit's cost
    /// go unused.
    /// </summary>
    int _RandomBuildUnitMax(int point, int channel)
    {
        int index = UnityEngine.Random.Range(0, building.unitInfos.Count);
        int uCount = point / building.unitBuildPoint[index];        
        return building.CreateUnit(index, channel, uCount);
    }

    #endregion



    #region Update - Skill , Cheat

    /// <summary>
    /// Holds the skill for the first minute and whenever the AI is not behind. A summed advantage
    /// above 0.15, a total lead of 5 points, or a weakest channel that still shows a positive
    /// advantage with no point deficit all skip the cast.
    /// </summary>
    void _Update_UseSkill()
    {
        if (skill == null)
        {
            return;
        }

        if (VS2BattleMain.instance.gameTimer < 60f)     // 1:00s
        {
            return;
        }

        float advTotal = analysis.adv[0] + analysis.adv[1] + analysis.adv[2];
        float oppTotal = analysis.oppData[0].point + analysis.oppData[1].point + analysis.oppData[2].point;
        float myTotal = analysis.myData[0].point + analysis.myData[1].point + analysis.myData[2].point;
        if (advTotal > 0.15f) return;
        if (myTotal - oppTotal >= 5) return;        //  a little diff in my advantage or 
        if (analysis.leastAdv != -1 && analysis.adv[analysis.leastAdv] > 0 && 
            analysis.myData[analysis.leastAdv].point - analysis.oppData[analysis.leastAdv].point >= 0)     // at least 1 point extra in one channel
        {
            return;
        }

        // Needs strictly more skill points than the cost, and targets the channel the analysis
        // marks as having the most enemy points.
        if (skill.GetSkillState() == SkillState.Ready && building.skillPoint > skill.skillPoint)
        {
            if (analysis.mostEnemyPoint != -1)
            {
                skill.castChannel = analysis.mostEnemyPoint;
                skill.Cast();
                building.skillPoint -= skill.skillPoint;
            }
        }
    }


    /// <summary>
    /// Checked on each analysis tick once the cheat timer has expired. If the enemy owns two or
    /// more captures, or the summed advantage exceeds 0.15, the first hit postpones the grant by
    /// half a cycle. On the next expiry, each condition that still holds halves the grant instead,
    /// so 24 points can drop to 12 or 6.
    /// </summary>
    void _Update_Cheat()
    {
        if (_cheatTimer < 0)
        {
            //  3 cap check
            int cap3Count = 0;
            for (int i = 0; i < VS2BattleMain.instance.channelCaptures.Length; ++i)
            {
                if(VS2BattleMain.instance.channelCaptures[i].curOwn == VS2ChannelCapture.Own.Enemy)
                {
                    ++cap3Count;
                }
            }
            if (cap3Count >= 2)
            {
                if (_cheatDelay <= 0)
                {
                    _cheatTimer = _cheatCycle * 0.5f;
                    ++_cheatDelay;
                    return;
                }
                _cheatBuildPoint /= 2;
            }


            // adv check
            float advTotal = analysis.adv[0] + analysis.adv[1] + analysis.adv[2];
            if (advTotal > 0.15f)
            {
                if (_cheatDelay <= 0)
                {
                    _cheatTimer = _cheatCycle * 0.5f;
                    ++_cheatDelay;
                    return;
                }
                _cheatBuildPoint /= 2;
            }

            // Clears the postponement count so the next cycle may be postponed again.
            _cheatDelay = 0;

            // Random.Range(0, 100) < 33 passes on 33 of 100 values. The grant must fit under
            // maxPoint, and the negative delay brings the rush and harass waves forward by the
            // time those points would take to earn.
            if (_cheatBuildPoint + building.point <= building.maxPoint && UnityEngine.Random.Range(0, 100) < 33)            // smart ?
            {
                building.AddPoint(_cheatBuildPoint);
                _SetNextRushBuild(-_cheatBuildPoint);

                _SetNextCheatBuild();
            }

            #region 自己发挥部分

            // Larger grants may be split across the weakest channel, or a random one, and the next
            // channel modulo 3. The halves are the floor and the remainder, so 25 becomes 12 and
            // 13.
            CibaProbability cpp = CibaProbability.New(100);
            if (_cheatBuildPoint > 20 && cpp.Test(50))
            {
                int ch = analysis.leastAdv;
                if (ch == -1)
                {
                    ch = UnityEngine.Random.Range(0, 3);
                }
                int ch2 = (ch + 1) % 3;
                DebugLog("周期作弊@" + ch + "," + ch2, true);
                building.point += _cheatBuildPoint;
                int pt1 = _cheatBuildPoint / 2;
                int pt2 = _cheatBuildPoint - pt1;
                _BuildGroup(pt1, ch, true);
                _BuildGroup(pt2, ch2, true);
            }
            else
            {
                int ch = analysis.leastAdv;
                if (ch == -1)
                {
                    ch = UnityEngine.Random.Range(0, 3);
                }
                DebugLog("周期作弊@" + ch, true);
                building.point += _cheatBuildPoint;
                _BuildGroup(_cheatBuildPoint, ch, true);
            }
            #endregion

            _SetNextCheatBuild();
        }
    }

    #endregion

    /// <summary>
    /// After the opening, all timers count down every frame. The decision pass below runs only when
    /// the one-second analysis timer expires, in a fixed order: cheat, skill, captures, risk
    /// defence, then big or small waves.
    /// </summary>
    public void Update()
    {
        if (_inOpenGambit)
        {
            return;
        }

        float dt = UnityEngine.Time.deltaTime;

        analysisTimer -= dt;
        _randomTimer -= dt;
        _rushTimer -= dt;
        _cheatTimer -= dt;
        _cheatAtRiskTimer -= dt;

        for (int i = 0; i < _captureTimers.Length; ++i)
        {
            _captureTimers[i] -= dt;
        }

        if (analysisTimer <= 0)
        {
            // Passes chlUnits[1] before chlUnits[0]. Every step below reads the results, so the
            // analysis has to run first.
            analysis.Analysis(VS2BattleMain.instance.chlUnits[1], VS2BattleMain.instance.chlUnits[0]);
            analysisTimer = 1;

            _Update_Cheat();

            _Update_UseSkill();


            // Capture grabs need a speed unit and more than 10 points. They aim at channels the
            // enemy does not own where the opponent has at most 3 points. A success spends up to 3
            // to 10 points, delays the waves by that amount, and restarts that channel's 5-second
            // cooldown.
            if (_HasUnit(VSUnitPosition.Speed))        // has speed unit
            {
                for (int i = 0; i < VS2BattleMain.instance.channelCaptures.Length; ++i)
                {
                    if (_captureTimers[i] < 0  &&
                        building.point > 10)
                    {
                        bool needCapture = false;
                        if (analysis.oppData[i].point <= 3)
                        {
                            needCapture = true;
                        }

                        if (VS2BattleMain.instance.channelCaptures[i].curOwn != VS2ChannelCapture.Own.Enemy && needCapture)    // 小于 4 定义为怪点
                        {
                            int _buildPoints = Mathf.Min(building.point, UnityEngine.Random.Range(3, 11));
                            if (_BuildUnitPoints(VSUnitPosition.Speed, i, _buildPoints, -1) > 0)
                            {
                                DebugLog("抢攻@" + i, false);
                                _SetNextRushBuild(_buildPoints);
                                _captureTimers[i] = 5;
                            }
                        }
                    }
                }
            }



            bool fakeRush = false;
            // Weights each threatened channel by its share of the total deficit, then compares the
            // available points with that total. Deficits of 4 and 6 with 8 points give 0.8, so the
            // points are split 3 and 4 after truncation. With 5 points the ratio is 0.5, so all of
            // them go to the first listed channel. Below 0.35, or with 3 points or fewer, the
            // emergency grant is considered instead.
            if (analysis.riskChl.Count > 0)
            {
                __riskBuildWeight.Clear();
                float total = 0;
                for (int i=0;i<analysis.riskChl.Count; ++i)
                {
                    int pointDiff = analysis.oppData[analysis.riskChl[i]].point - analysis.myData[analysis.riskChl[i]].point;
                    total += pointDiff;
                    __riskBuildWeight.Add(pointDiff);
                }
                for (int i=0;i<__riskBuildWeight.Count; ++i)
                {
                    __riskBuildWeight[i] /= total;
                }
                if (building.point / total < 0.35f      // 点数资源不够两线防? 详细的判断哪一线更加不安全? 
                    || building.point <= 3)
                {
                    fakeRush = true;
                } else if (building.point / total < 0.7f)
                {
                    _BuildGroup(building.point, analysis.riskChl[0], true);
                    _SetNextRushBuild(0);
                    DebugLog("危险防御@" + analysis.riskChl[0], false);
                }
                else
                {
                    int riskPoint = building.point;
                    for (int i=0; i<analysis.riskChl.Count; ++i)
                    {
                        _BuildGroup((int)(riskPoint * __riskBuildWeight[i]), analysis.riskChl[i], true);
                    }
                    _SetNextRushBuild(0);
                    string s = string.Empty;
                    analysis.riskChl.ForEach((x) => { s += x + ","; });
                    DebugLog("危险防御@" + s, false);
                }
            }

            // Sizes each channel's build from the absolute deficit times 0.8 to 1.2, plus
            // cheatLevel * 0.1, with the upper ceiling excluded. A deficit of 10 at level 4 gives
            // 9 to 12 points. The cooldown is redrawn afterwards.
            if (fakeRush && _cheatAtRiskTimer <= 0 && aiPreference.cheatLevel >= 0)
            {
                // tricks 1
                for (int i = 0; i < analysis.riskChl.Count; ++i)
                {
                    int diff = analysis.oppData[analysis.riskChl[i]].point - analysis.myData[analysis.riskChl[i]].point;
                    if (diff < 0)
                    {
                        diff = diff * -1;
                    }
                    float cheatLvExtra = aiPreference.cheatLevel * 0.1f;
                    int pts = UnityEngine.Random.Range(Mathf.CeilToInt(diff * 0.8f + cheatLvExtra), Mathf.CeilToInt(diff * 1.2f + cheatLvExtra));

                    _BuildGroup(pts, analysis.riskChl[i], true);
                }

                // update tricks
                string s = string.Empty;
                analysis.riskChl.ForEach((x) => { s += x + ","; }); DebugLog("危险作弊@" + s, true);
                _cheatAtRiskTimer = CibaRandom.GaussianDistribution(45, 1);
            }


            // A big wave fires only once points exceed the next harass size; otherwise the timer
            // is pinned at 0 so it fires on the first tick with enough points. Because of the
            // else-if, harassing waits while a big wave is due.
            if (_rushTimer <= 0)
            {
                if (building.point > _randomBuildPoint)
                {
                    #region 自己发挥
                    // With 20 or more points, half the time the wave splits across two channels,
                    // as point / 2 and point / 2 + 1, so 20 points become 10 and 11. On half of
                    // the rolls the first channel is the one the analysis marks by enemy point
                    // difference; otherwise it is random.
                    if (building.point >= 20 &&
                        CibaProbability.New(100).Test(50))
                    {
                        int ch = (analysis.mostEnemyPointDiff != -1 && CibaProbability.New(100).Test(50)) ? analysis.mostEnemyPointDiff : UnityEngine.Random.Range(0, 3);
                        int ch2 = (ch + 1) % 3;

                        DebugLog("大波蓄兵@" + ch + "," + ch2, false);

                        int pt1 = building.point / 2;
                        int pt2 = building.point / 2 + 1;
                        _BuildGroup(pt1, ch, true);
                        _BuildGroup(pt2, ch2, true);
                    } else
                    {
                        int ch = (analysis.mostEnemyPointDiff != -1 && CibaProbability.New(100).Test(50)) ? analysis.mostEnemyPointDiff : UnityEngine.Random.Range(0, 3);

                        DebugLog("大波蓄兵@" + ch, false);
                        _BuildGroup(building.point, ch, true);
                    }
                    #endregion

                    _SetNextRushBuild(0);
                } else
                {
                    _rushTimer = 0;
                }
            }
            else if (_randomTimer <= 0)
            {
                // Harass goes to a random channel with at most the rolled points, then the next
                // harass is rolled.
                int randomChl = UnityEngine.Random.Range(0, 3);

                DebugLog("小波骚扰@" + randomChl, false);
                int _point = Mathf.Min(_randomBuildPoint, building.point);
                _BuildGroup(_point, randomChl, true);
                _SetNextRandomBuild(0);
            }
        }
    }

    /// <summary>
    /// Cleared and refilled on each risk evaluation; each entry ends as a channel's share of the
    /// total deficit, matched by index to riskChl.
    /// </summary>
    List<float> __riskBuildWeight = new List<float>();


    /// <summary>
    /// Spends a point budget on one channel. A support unit is bought first if it costs at most
    /// half the budget. Its count falls between a floor (2 above 12 points, 1 from 6 to 12,
    /// otherwise 0) and half the budget divided by its cost: 14 points at cost 3 gives exactly 2.
    /// The rest is split evenly among carry, tank and main units. Returns the number of units
    /// created, not counting the fallback random build.
    /// </summary>
    int _BuildGroup(int point, int chl, bool allowBuildSupport)
    {
        int buildCount = 0;

        // Build support
        int support = _GetUnitFromAll(VSUnitPosition.Support);
        if (support != -1 && building.unitBuildPoint[support] <= point / 2)
        {
            int maxCount = point / 2 / building.unitBuildPoint[support];
            int lowCount = 0;
            if (point > 12)
            {
                lowCount = 2;
            }
            else if (point >= 6)
            {
                lowCount = 1;
            }
            int countR = UnityEngine.Random.Range(lowCount, maxCount + 1);
            buildCount += building.CreateUnit(support, chl, countR);

            point -= building.unitBuildPoint[support] * buildCount;
        }



        // These come from the combined position lists, so one unit can fill two roles when its
        // secondary position matches.
        int carry = _GetUnitFromAll(VSUnitPosition.Carry);
        int tank = _GetUnitFromAll(VSUnitPosition.Tank);
        int main = _GetUnitFromAll(VSUnitPosition.Main);


        // 能够出兵的兵种
        int cnt = 0;
        if(carry != -1)
        {
            cnt++;
        }
        if (tank != -1)
        {
            cnt++;
        }
        if (main != -1)
        {
            cnt++;
        }


        //没有
        if (cnt == 0)
        {
            _RandomBuildUnitMax(point, chl);
            return buildCount;
        }

        //三选一出空
        if(cnt == 3 && CibaProbability.New(100).Test(40))
        {
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    carry = -1;
                    break;
                case 1:
                    tank = -1;
                    break;
                case 2:
                    main = -1;
                    break;
            }
            cnt--;
        }

        // Each role gets an equal share plus one point: 10 points over 3 roles gives 4 each,
        // bought as whole units by dividing by cost.
        int avgPoint = point / cnt + 1;

        if (main != -1)
        {
            int countR = avgPoint / building.unitBuildPoint[main];
            buildCount += building.CreateUnit(main, chl, countR);
        }

        if (carry != -1)
        {
            int countR = avgPoint / building.unitBuildPoint[carry];
            buildCount += building.CreateUnit(carry, chl, countR);
        }

        if (tank != -1)
        {
            int countR = avgPoint / building.unitBuildPoint[tank];
            buildCount += building.CreateUnit(tank, chl, countR);
        }

        return buildCount;
    }





    #region DIY
    /// <summary>
    /// Each opening waits 2 seconds, places its units, waits 1 more second and then hands control
    /// to Update. This one buys 0 to 2 points of main units in channels 1, 0 and 2.
    /// </summary>
    System.Collections.IEnumerator _OpenGambit0()
    {
        yield return new WaitForSeconds(2);

        _BuildUnitPoints(VSUnitPosition.Main, 1, 0, 2);
        _BuildUnitPoints(VSUnitPosition.Main, 0, 0, 2);
        _BuildUnitPoints(VSUnitPosition.Main, 2, 0, 2);

        yield return new WaitForSeconds(1);
        _inOpenGambit = false;
    }

    /// <summary>
    /// Buys 3 to 6 points of main units in each channel.
    /// </summary>
    System.Collections.IEnumerator _OpenGambit1()
    {
        yield return new WaitForSeconds(2);

        _BuildUnitPoints(VSUnitPosition.Main, 1, 3, 6);
        _BuildUnitPoints(VSUnitPosition.Main, 0, 3, 6);
        _BuildUnitPoints(VSUnitPosition.Main, 2, 3, 6);

        yield return new WaitForSeconds(1);
        _inOpenGambit = false;
    }

    /// <summary>
    /// Buys the largest affordable group of one main unit, all in channel 1.
    /// </summary>
    System.Collections.IEnumerator _OpenGambit2()
    {
        yield return new WaitForSeconds(2);


        _BuildUnitMax(VSUnitPosition.Main, 1);


        yield return new WaitForSeconds(1);
        _inOpenGambit = false;
    }

    /// <summary>
    /// Each channel independently may get 4 to 6 main units, counted as units rather than points,
    /// depending on its own CibaProbability test.
    /// </summary>
    System.Collections.IEnumerator _OpenGambit3()
    {
        yield return new WaitForSeconds(2);


        if (CibaProbability.New(3).Test(1))
        {
            _BuildUnit(VSUnitPosition.Main, 0, 4, 6);
        }
        if (CibaProbability.New(3).Test(1))
        {
            _BuildUnit(VSUnitPosition.Main, 1, 4, 6);
        }
        if (CibaProbability.New(3).Test(1))
        {
            _BuildUnit(VSUnitPosition.Main, 2, 4, 6);
        }


        yield return new WaitForSeconds(1);
        _inOpenGambit = false;
    }


    /// <summary>
    /// Builds status text: the analysis summary, both levels, power and skill points with their
    /// rates, and each timer rounded to whole seconds with its point size.
    /// </summary>
    public string ToText()
    {
        string s = analysis.ToText();
        s += "蓄兵等级:" + aiPreference.rushLevel + "作弊等级:" + aiPreference.cheatLevel + "\n";

        s += "电:" + building.point + "/" + building.realRecoverSpeed + "\n";
        s += "技:" + building.skillPoint + "/" + building.realSkillRecoverSpeed + "\n";

        s += "小波骚扰CD: " + _randomTimer.ToString("f0") + "/" + _randomBuildPoint + "\n";
        s += "大波蓄兵CD: " + _rushTimer.ToString("f0") + "\n";
        s += "周期作弊CD: " + _cheatTimer.ToString("f0") + "/" + _cheatBuildPoint + "\n";
        s += "危险作弊CD: " + _cheatAtRiskTimer.ToString("f0");

        return s;
    }

    public void DebugLog(string s, bool yellow = false)
    {
    }
    #endregion
}
