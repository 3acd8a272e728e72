/*
 * xUnit tests that drive the game through an App harness: they set and read object fields, run
 * scripted commands such as wait, drag, click and show, and match the text lines those commands
 * print. Battle loads a VSBattle scene with the chosen skill and mission and switches off the
 * enemy commander's cheats. The small helpers add units, read speed and attack, or land one hit,
 * so that each test can check skills, buffs, the enemy commander's casting and the mission rules
 * by their numbers.
 */
using System.Collections;
using System.Text.RegularExpressions;
using Xunit;
using static BattleTests;

public class SkillTests
{
    /// <summary>A battle on a mission with the player's skill in use, the enemy's yard emptied and
    /// its commander's cheats off.</summary>
    static App Battle(string skill = "EngineTearer", int mission = 1)
    {
        App app = new App(scene: "VSBattle");
        // The skill and mission are written before the scene command runs, so the battle starts
        // with them.
        app.Set("VSWorldData", "fleetInUse.skillInUse", skill);
        app.Set("VSSetting", "missionSelect", mission);
        app.Do("scene VSBattle");
        Quiet(app);
        // The enemy AI is reached through the battle's main object, and its preference object
        // holds the cheat level.
        object ai = app.Get(BattleMain(app), "enemyAi");
        app.Set(app.Get(ai, "aiPreference"), "cheatLevel", -1);
        app.Set(ai, "_cheatBuildPoint", 0);
        return app;
    }

    /// <summary>A side's unit entering lane 1 with its controller.</summary>
    static object Laned(App app, bool player0, string name)
    {
        object info = app.New("VSPlayerUnitInfo");
        app.Set(info, "name", name);
        // The flag chooses which side's create method is called; the unit goes into lane 1.
        return app.Call(BattleMain(app), player0 ? "CreateUnitPlayer0" : "CreateUnitEnemy1", info, 1, 0f);
    }

    static float Speed(App app, object u) { return (float)app.Get(app.Get(u, "engine"), "moveSpeed"); }

    /// <summary>
    /// Reads the first weapon's buffed attack, so it throws for a unit with no weapons.
    /// </summary>
    static int Attack(App app, object u) { return (int)app.Get(app.Get(((IList)app.Get(u, "weapons"))[0], "attackInfoBuffed"), "attack"); }

    static void Hit(App app, object from, object target, int attack)
    {
        object info = app.New("AttackInfo");
        app.Set(info, "attack", attack);
        // The attack value is all the test sets on the AttackInfo; the target is wrapped by
        // TargetPick.From at a zero offset before AttackOn applies it with the attacker as source.
        app.Call(info, "AttackOn", app.Call("TargetPick", "From", target, Vec(app, 0f, 0f)), Vec(app, 0f, 0f), from, "", 1);
    }

    [Fact]
    public void B3_AClickSkillCastsOnPressSpendsItsPointsAndTheMaskShowsItsCooldown()
    {
        App app = Battle("SummonLight");
        app.Set(app.Get(BattleMain(app), "player0Building"), "skillPoint", 6);
        // The short wait lets the point text and grid catch up with the field that was just set.
        app.Do("wait 0.1");
        Assert.Contains("text=\"6\"", app.Line("Canvas/TextSkillPoints"));
        Assert.Equal(6, Regex.Matches(app.Do("show Canvas/SkillPointGrid"), "image=SkillPoint").Count);
        app.Do("down Canvas/Skill");
        // The skill costs 5: two Light1 units appear and the six points drop to one, too few for
        // the next cast.
        Assert.Equal(2, Regex.Matches(app.Do("show Units"), "Light1 sprite=Light1 color=#4C99FFFF").Count);
        Assert.Contains("text=\"1\"", app.Line("Canvas/TextSkillPoints"));
        Assert.Contains("SkillFrameNoPoint", app.Line("Canvas/Skill"));
        app.Do("wait 15");
        // After 15 seconds the cooldown mask is half full.
        Assert.Contains("fill=0.50", app.Line("Canvas/Skill/CDMask"));

        // The HP-bar label is dimmed while the option is off, and clicking it switches the option
        // on and drops the tint.
        Assert.Contains("color=#FFFFFF4C", app.Line("Canvas/ShowHpBar/Text"));
        app.Do("click Canvas/ShowHpBar");
        Assert.True((bool)app.Get("VSOption", "battleShowHpBar.val"));
        Assert.DoesNotContain("color=", app.Line("Canvas/ShowHpBar/Text"));
    }

    [Fact]
    public void ALaneSkillIsRefusedWhenShortOrBusyAndItsDebuffSlowsUntilItsTimeEnds()
    {
        App app = Battle();
        object yard = app.Get(BattleMain(app), "player0Building");
        object foe = Unit(app, false, "Heavy2", 0f, 300f);
        app.Set(yard, "skillPoint", 2);
        // With 2 points the drag is refused, and no point is spent and no bullet appears.
        app.Do("drag Canvas/Skill Lanes/Lane1");
        Assert.Equal(2, app.Get(yard, "skillPoint"));
        Assert.DoesNotContain("EngineTearer", app.Do("show Bullets"));

        app.Set(yard, "skillPoint", 5);
        // The second drag comes while the skill is busy, so only one missile flies and 5 points
        // fall to 2, a cost of 3.
        app.Do("drag Canvas/Skill Lanes/Lane1", "drag Canvas/Skill Lanes/Lane0");
        Assert.Equal(2, app.Get(yard, "skillPoint"));
        Assert.Single(Regex.Matches(app.Do("show Bullets"), @"EngineTearer.1 sprite=Missile color=\S+ at \(0\.0"));
        app.Do("wait 3");
        // The slow halves the foe's speed from 55 to 27.5, and by 11 seconds it is back to 55.
        Assert.Equal(27.5f, Speed(app, foe));
        app.Do("wait 8");
        Assert.Equal(55f, Speed(app, foe));
        app.Do("wait 20");
        // After 31 seconds in all the cooldown mask is empty.
        Assert.Contains("fill=0.00", app.Line("Canvas/Skill/CDMask"));
    }

    [Fact]
    public void B7_AUnitCastsTheSkillsItsDefinitionNames()
    {
        App app = Battle();
        object super = Laned(app, true, "Super1");
        // The enemy Heavy2 is moved to (0, -500), away from the others.
        app.Set(app.Get(Laned(app, false, "Heavy2"), "transform"), "position", Vec(app, 0f, -500f));
        // A stone's skill cast over a time from a single fire point sends its one shot at once.
        object stone = app.Call(app.Get(Unit(app, false, "StonePlayer", -500f, 300f), "skillList"), "Get", "Stone");
        IList points = (IList)app.Get(stone, "firePoints");
        while (points.Count > 1) points.RemoveAt(1);
        // With one fire point left, the two-second duration does not spread the shot out.
        app.Set(stone, "duration", 2f);
        app.Call(stone, "Cast");
        string shots = app.Do("wait 0.5", "show Bullets");
        Assert.Equal(4, Regex.Matches(shots, "Torpedo.1 sprite").Count);
        Assert.Equal(4, Regex.Matches(shots, "Missile.1 sprite").Count);
        Assert.Single(Regex.Matches(shots, "Stone1.2 sprite"));
        // Off its start line with an enemy in reach, it holds and summons two attackers beside it.
        Assert.Equal(2, Regex.Matches(app.Do("wait 2", "show Units"), @"Attacker1 sprite=Attacker1 color=#4C99FFFF at \(-?60\.0").Count);
        app.Set(super, "curHp", 400);
        app.Do("wait 1");
        // From 400 HP, one more second brings the unit to between 450 and 480.
        Assert.InRange(Hp(app, super), 450, 480);
    }

    [Fact]
    public void BuffsChangeTheirUnitUntilTheirTimeOrTheirTriggerEnds()
    {
        App app = Battle("AttackDown");
        object foe = Unit(app, false, "Heavy2", 0f, 400f), boss = Unit(app, false, "Alien_Boss1b", -500f, 300f);
        object ranger = Unit(app, true, "Medic1", 500f, 0f);
        app.Set(app.Get(BattleMain(app), "player0Building"), "skillPoint", 5);
        // A position skill: the orb flies to where it is dropped and lowers the attack of what it hits.
        Assert.Contains("Ion.1 sprite=Ion", app.Do("drag Canvas/Skill Lanes/Lane1", "show Bullets"));
        // Hitting the boss drops the ranger's speed from 130 to 70.
        Assert.Equal(130f, Speed(app, ranger));
        Hit(app, ranger, boss, 1);
        Assert.Equal(70f, Speed(app, ranger));

        app.Set(boss, "curHp", 1000);
        app.Call(app.Call(app.Get(boss, "skillList"), "Get", "BossRestoreHp"), "Cast");
        // BossRestoreHp raises the boss's attack to 36, and it falls back to 24 once the buff
        // ends.
        Assert.Equal(36, Attack(app, boss));
        app.Do("wait 5.2");
        // By 5.2 seconds the foe's attack reads 12.
        Assert.Equal(12, Attack(app, foe));
        // 50 or 51 heals of 12, as the last frame falls against the buff's end.
        Assert.InRange(Hp(app, boss), 1600, 1612);
        Assert.Equal(24, Attack(app, boss));
    }

    [Fact]
    public void VampireHealsAShareOfHullDamageDealtAndAMedicLinkHealsAHurtAlly()
    {
        App app = Battle();
        object boss = Unit(app, false, "Alien_Boss1b", 0f, 300f), target = Unit(app, true, "Heavy2", 0f, 0f);
        // The short wait lets both units settle before the hit.
        app.Do("wait 0.1");
        app.Set(boss, "curHp", 1000);
        Hit(app, boss, target, 100);
        // 100 less 8 defence is 92; a fifth of it, rounded up, is 19.
        Assert.Equal(608, Hp(app, target));
        Assert.Equal(1019, Hp(app, boss));

        object hurt = Laned(app, true, "Middle1");
        Laned(app, true, "Medic1");
        app.Set(hurt, "curHp", 100);
        app.Do("wait 1.4");
        // A Medic1 in the same lane links to the hurt ally within 1.4 seconds, taking it from 100
        // to between 115 and 125.
        Assert.NotNull(app.Call(app.Get(hurt, "buffList"), "Get", "MedicLink"));
        Assert.InRange(Hp(app, hurt), 115, 125);
    }

    [Fact]
    public void B8_TheEnemyCommanderCastsItsSkillThroughItsBuildingWhenBehind()
    {
        App app = Battle(mission: 3);
        object yard = app.Get(BattleMain(app), "player1Building");
        // A player unit is sent down lane 2, and the game clock is then moved on to 60 seconds.
        app.Do("down Canvas/UnitButtons/Unit1", "up Canvas/UnitButtons/Unit1", "drag Canvas/UnitButtons/Unit1 Lanes/Lane2", "wait 3.5");
        app.Set(BattleMain(app), "gameTimer", 60f);
        app.Set(yard, "skillPoint", 5);
        string shots = app.Do("wait 1.1", "show Bullets");
        // Of the 5 points in the enemy building, 3 are spent to fire its missile from x 500.
        Assert.Equal(2, app.Get(yard, "skillPoint"));
        Assert.Matches(@"EngineTearer.2 sprite=Missile color=\S+ at \(500\.0", shots);
    }

    [Fact]
    public void B9_TowersHoldTheLaneAndHoldingOutTheTimeWins()
    {
        App app = Battle(mission: 7);
        Assert.Contains("Hold for 179 s", app.Line("Canvas/TextQuestInfo"));
        // Two towers start in the centre lane, at y -1000 and -400.
        Assert.Equal(2, Regex.Matches(app.Do("show Units"), @"Tower1 sprite=Turret color=#4C99FFFF at \(0\.0, -(1000|400)\.0\)").Count);
        // Outlasting the 179-second hold wins the battle.
        app.Do("wait 181");
        Assert.Contains("Victory", app.Line("Canvas/BattleEnd/TextResult"));
    }

    [Fact]
    public void StonesStandWhereTheirWavePlacesThem()
    {
        App app = Battle(mission: 4);
        string field = app.Do("wait 11", "show Units");
        // Three stones stand either at (-775, 0) or at (-916.4, ±141.4), points 200 units off the
        // first along the two diagonals.
        Assert.Equal(3, Regex.Matches(field, @"StonePlayer sprite=Stone color=#FF594CFF at \((-775\.0, 0\.0|-916\.4, -?141\.4)\)").Count);
    }

    [Fact]
    public void MerchantsThatArriveCountTowardTheWinAndPay()
    {
        App app = Battle(mission: 5);
        object escort = ((IList)app.Get(BattleMain(app), "_events"))[0];
        // With 12 merchants through, the quest shows 3 left, so 15 are needed.
        app.Set(escort, "passCount", 12);
        // The wait output and the quest line are joined, so the text may come from either.
        Assert.Contains("Still to arrive: 3", app.Do("wait 20") + app.Line("Canvas/TextQuestInfo"));
        app.Do("wait 10");
        // Once the rest arrive the battle pays 600 and is won.
        Assert.Equal(600, app.Get(BattleMain(app), "moneyBattleGet"));
        Assert.Contains("Victory", app.Line("Canvas/BattleEnd/TextResult"));
    }
}
