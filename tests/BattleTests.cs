/*
 * Drives the battle scene by reflection through App: most tests open a new battle with Quiet so
 * the enemy yard cannot build, place units with the helpers below, fire them or let time pass with
 * wait lines, and then read hit points, positions, locked targets and the lines the HUD prints.
 * Game types and members are named as strings, so a renamed field or method in the game fails here
 * at run time, not at compile time. Hit points are read as curHp on units, shields and bases
 * alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class BattleTests
{
    // The battle's helpers, shared by the skill and effect tests.

    /// <summary>The battle opened directly (or the one given), the enemy's yard emptied so that only
    /// the test's units fight.</summary>
    internal static App Quiet(App app = null)
    {
        // With no app given, a new battle scene is started; with one given, that app's battle is
        // quieted instead, so a caller can set up its scene first.
        app = app ?? new App(scene: "VSBattle");
        object yard = app.Get(BattleMain(app), "player1Building");
        // Zero points and zero recovery keep the enemy yard from ever paying for a unit, so only
        // units the test places or builds take part.
        app.Set(yard, "point", 0);
        app.Set(yard, "recoverSpeed", 0f);
        return app;
    }

    /// <summary>
    /// Passing the type name as the target makes App.Get read the static instance member rather
    /// than a member of an object.
    /// </summary>
    internal static object BattleMain(App app) { return app.Get("VS2BattleMain", "instance"); }

    /// <summary>
    /// Built through the loaded assemblies, so the value is the Vector3 type that the game's
    /// transforms take.
    /// </summary>
    internal static object Vec(App app, float x, float y) { return app.New("UnityEngine.Vector3", x, y, 0f); }

    /// <summary>A side's unit with no controller, standing at (x, y) facing the enemy.</summary>
    internal static object Unit(App app, bool player0, string name, float x, float y)
    {
        // UnitManager's static CreateSimpleUnit makes the unit directly, with no yard and no
        // points spent.
        object u = app.Call("UnitManager", "CreateSimpleUnit", player0, name, 1, 0, player0 ? 1 : 2);
        app.Set(app.Get(u, "transform"), "position", Vec(app, x, y));
        // Player bases stand at y -1500 and enemy ones at 1500, so up along +y for the player and
        // -y for the enemy turns each toward the other side.
        app.Set(app.Get(u, "transform"), "up", Vec(app, 0f, player0 ? 1f : -1f));
        return u;
    }

    /// <summary>
    /// The FireControl value is made from 0 with Enum.ToObject because the enum type exists only in
    /// the loaded game; B6 uses the name Release instead.
    /// </summary>
    internal static void Fire(App app, object unit) { app.Call(unit, "Fire", Enum.ToObject(app.GameType("FireControl"), 0)); }

    internal static int Hp(App app, object o) { return (int)app.Get(o, "curHp"); }

    /// <summary>
    /// Side 0 is the player's base and side 1 the enemy's: zeroing side 0 ends in Defeat and
    /// zeroing side 1 ends in Victory in the tests below.
    /// </summary>
    internal static void BaseHp(App app, int side, int hp) { app.Set(((Array)app.Get(BattleMain(app), "unitBase")).GetValue(side), "curHp", hp); }

    static float Y(App app, object u) { return (float)app.Get(app.Get(u, "position"), "y"); }

    [Fact]
    public void B1_TheBattleOpensWithBothBasesTheBaseBarsAndTheClock()
    {
        App app = new App(scene: "VSBattle");
        string hud = app.Do("show Canvas");
        Assert.Contains("MyHpBar image=", hud);
        Assert.Contains("EnemyHpBar image=", hud);
        Assert.Contains("TextTime text=\"0:00\"", hud);
        // Five seconds of waiting move the clock from 0:00 to 0:05; show Units then prints each
        // base and turret with its sprite and position.
        string field = app.Do("wait 5", "show Units");
        Assert.Contains("\"0:05\"", app.Line("Canvas/TextTime"));
        // Three bases a side, one row at y -1500 and one at 1500; \S+ lets the colour and the x
        // position be anything.
        Assert.Equal(3, Regex.Matches(field, @"Base sprite=Base color=\S+ at \(\S+, -1500\.0\)").Count);
        Assert.Equal(3, Regex.Matches(field, @"Base sprite=Base color=\S+ at \(\S+, 1500\.0\)").Count);
        Assert.Equal(6, Regex.Matches(field, "Turret sprite=Turret").Count);
    }

    [Fact]
    public void B2_TapsPickACountAndADragOntoALaneBuildsThemAndSpendsThePoints()
    {
        App app = Quiet();
        // A side starts with 10 points: five taps pick five 2-point Middle1, and a sixth adds none.
        for (int i = 0; i < 6; i++)
        {
            app.Do("down Canvas/UnitButtons/Unit1", "up Canvas/UnitButtons/Unit1");
        }
        Assert.Contains("text=\"5\"", app.Line("Canvas/UnitButtons/Unit1/TextCount"));
        // The drag from the button onto Lane1 builds every picked unit at once. The regex accepts
        // x 0 and y from -1200 to -1499, which is just in front of the player's bases.
        string field = app.Do("drag Canvas/UnitButtons/Unit1 Lanes/Lane1", "show Units");
        Assert.Equal(5, Regex.Matches(field, @"Middle1 sprite=Middle1 color=#4C99FFFF at \(0\.0, -1[2-4]\d\d").Count);
        // The build leaves none: the 3-point Heavy1 waits until a point a second brings 3.
        Assert.Contains("UnitFrameNoPoint", app.Line("Canvas/UnitButtons/Unit3"));
        // Points start again from 0 after the build. At 1.9 s fewer than 3 have come back; at 3.1
        // s in all the third has, so the frame switches to normal.
        app.Do("wait 1.9");
        Assert.Contains("UnitFrameNoPoint", app.Line("Canvas/UnitButtons/Unit3"));
        app.Do("wait 1.2");
        Assert.Contains("UnitFrameNormal", app.Line("Canvas/UnitButtons/Unit3"));
    }

    [Fact]
    public void B4_UnitsAdvanceDownTheirLaneAndLockTheNearestEnemyInRange()
    {
        App app = Quiet();
        object yard = app.Get(BattleMain(app), "player1Building");
        // With its points set to 4, the quieted enemy yard can build again, and the call returns
        // how many units it built.
        app.Set(yard, "point", 4);
        Assert.Equal(2, app.Call(yard, "CreateUnit", 1, 1, 2));
        object light = app.New("VSPlayerUnitInfo");
        app.Set(light, "name", "Light2");
        // A Light2 goes onto the player's side straight from a VSPlayerUnitInfo, without spending
        // the yard's points.
        app.Call(BattleMain(app), "CreateUnitPlayer0", light, 0, 0f);
        app.Do("down Canvas/UnitButtons/Unit1", "up Canvas/UnitButtons/Unit1", "drag Canvas/UnitButtons/Unit1 Lanes/Lane1", "wait 15");
        // chlUnits is indexed by side and then by lane, so [0][1] is the player's lane 1, where
        // the drag placed the Middle1. Enumerable.First is called directly because extension
        // methods cannot bind on a dynamic receiver.
        dynamic lanes = app.Get(BattleMain(app), "chlUnits");
        object mine = app.Get(Enumerable.First(lanes[0][1]), "unit");
        List<object> enemies = ((IEnumerable<object>)lanes[1][1]).Select(ai => app.Get(ai, "unit")).ToList();
        float y = Y(app, mine);
        // The unit was built near y -1400, so a y past -900 shows that it moved up its lane.
        Assert.True(y > -900f);
        // The locked target must be the enemy with the smallest y distance, and within 600 of the
        // unit.
        object nearest = enemies.OrderBy(e => Math.Abs(Y(app, e) - y)).First();
        Assert.Same(nearest, app.Get(mine, "targetLocked"));
        Assert.True(Math.Abs(Y(app, nearest) - y) < 600f);
        // A second later y is unchanged, so the unit has stopped moving while it has a target.
        app.Do("wait 1");
        Assert.Equal(y, Y(app, mine));
        // A light unit halts 1000 short of lane 0's turret, within its reach, and fires at it.
        Assert.Matches(@"Bullet.1 sprite=Bullet color=#4C99FFFF at \(-[45]\d\d\.0, [1-9]", app.Do("wait 11", "show Bullets"));
    }

    [Fact]
    public void B5_ATurretFiresInTurnAndALanceBurnsForItsDurationThenCoolsDown()
    {
        App app = Quiet();
        // Each Heavy2 stands 500 above the player unit that shoots it: the Middle1's bolts hit
        // gunTarget and the Heavy1's lance hits lanceTarget.
        object gunTarget = Unit(app, false, "Heavy2", 0f, 200f), lanceTarget = Unit(app, false, "Heavy2", -500f, 200f);
        Fire(app, Unit(app, true, "Middle1", 0f, -300f));
        Fire(app, Unit(app, true, "Heavy1", -500f, -300f));
        Unit(app, false, "Heavy2", 500f, 200f);
        Unit(app, false, "Heavy2", 1000f, 200f);
        object launcher = Unit(app, true, "Missile1", 500f, -300f);
        object salvo = ((System.Collections.IList)app.Get(launcher, "weapons"))[0];
        // The count is set in both the base and the buffed attack info, so whichever one the
        // weapon reads gives a single shot.
        app.Set(salvo, "_attackInfo.attackCount", 1);
        app.Set(salvo, "_attackInfoBuffed.attackCount", 1);
        Fire(app, launcher);
        Fire(app, Unit(app, true, "Light1", 1000f, -300f));
        app.Do("wait 2.5");
        // A bolt does 20 less a quarter for energy resistance, less 8 defence: 7; 1.5 a second.
        int bolts = (700 - Hp(app, gunTarget)) / 7;
        // Targets start at 700, so the hit points lost divided by 7 counts the bolts. At 1.5 a
        // second, 2.5 s gives 3 or 4, depending on when the first bolt lands.
        Assert.InRange(bolts, 3, 4);
        // The lance burns 2 s, a hit each 0.2 s of 14 plus a quarter against heavy hulls, less 8.
        int lanced = 700 - Hp(app, lanceTarget);
        // 2 s at one hit each 0.2 s is ten hits; 14 raised by a quarter is 17.5, and less 8 that
        // is 9.5, so about 95 in all.
        Assert.InRange(lanced, 90, 100);
        app.Do("wait 1.4");
        // At 3.9 s the lance has stopped burning, so lanceTarget has lost nothing more.
        Assert.Equal(lanced, 700 - Hp(app, lanceTarget));
        // The gun keeps firing meanwhile: 3.9 s at 1.5 a second gives 5 or 6 bolts.
        Assert.InRange((700 - Hp(app, gunTarget)) / 7, 5, 6);
        // A Light1's two barrels fire in turn; a one-shot salvo ends after its shot.
        HashSet<string> barrels = new HashSet<string>();
        for (int i = 0; i < 6; i++)
        {
            // The Light1 stands at x 1000, and its barrels put bullets at x 992 and 1008. Sampling
            // every 0.2 s for six steps must see both.
            foreach (Match m in Regex.Matches(app.Do("wait 0.2", "show Bullets"), @"Bullet\.1 sprite=Bullet color=\S+ at \((992|1008)\.0,"))
                barrels.Add(m.Groups[1].Value);
        }
        Assert.Equal(2, barrels.Count);
        // The salvo's coroutine list holds at most one entry, not one for each shot.
        Assert.InRange(((System.Collections.ICollection)app.Get(salvo, "coroutines")).Count, 0, 1);
    }

    [Fact]
    public void B6_MissilesWearDownTheShieldBeforeTheHullAndADestroyedBaseEndsTheBattle()
    {
        App app = Quiet();
        object target = Unit(app, false, "Middle1", 0f, 300f);
        object shield = app.Get(target, "shield");
        object launcher = Unit(app, true, "Missile1", 0f, -300f);
        Fire(app, launcher);
        bool down = false;
        for (int i = 0; i < 20; i++)
        {
            app.Do("wait 0.5");
            // The target's hull starts at 300. Until the shield first reaches 0, every hit must
            // land on the shield, so the hull stays at 300. The flag stops this check once the
            // shield has been down.
            if (!down && Hp(app, shield) > 0) Assert.Equal(300, Hp(app, target));
            down |= Hp(app, shield) == 0;
        }
        // 20 waits of 0.5 s give the missiles 10 s of fire, enough to empty the shield and then
        // cut into the hull.
        Assert.Equal(0, Hp(app, shield));
        Assert.InRange(Hp(app, target), 1, 299);
        // An empty shield is still listed, but drawn with zero alpha.
        Assert.Contains("Shield sprite=Shield color=#FFFFFF00", app.Do("show Units"));
        // Once the missiles stop, the shield regains its 10 a second 3 s after its last hit.
        app.Call(launcher, "Fire", Enum.Parse(app.GameType("FireControl"), "Release"));
        app.Do("wait 5");
        // Regeneration starts 3 s after the last hit, at 10 a second. Within the 5 s wait that
        // gives 2 s or less of regrowth, so the bounds 10 to 40 allow for when the last missile
        // landed.
        Assert.InRange(Hp(app, shield), 10, 40);

        app.Set(((Array)app.Get(BattleMain(app), "unitBase")).GetValue(1), "curHp", 0);
        app.Do("wait 0.1");
        Assert.Contains("Victory", app.Line("Canvas/BattleEnd/TextResult"));
    }

    [Fact]
    public void HitsGoToTheShieldFirstThenTheHullThroughResistanceBonusAndDefence()
    {
        App app = Quiet();
        object heavy = Unit(app, false, "Heavy1", 0f, 0f);
        object info = app.New("AttackInfo");
        app.Set(info, "attack", 100);
        foreach (string kind in new[] { "Kinetic", "Particle" })
        {
            app.Set(info, "damageType", Enum.Parse(app.GameType("DamageType"), kind));
            // When the damage type changes, the anti list is reloaded for that type and applied
            // again, so the next hits use that type's bonuses.
            app.Call(app.Get(info, "antiList"), "LoadBase", app.Get(info, "damageType"));
            app.Call(app.Get(info, "antiList"), "Apply");
            for (int i = 0; i < 3; i++)
                app.Call(info, "AttackOn", app.Call("TargetPick", "From", heavy, Vec(app, 0f, 0f)), Vec(app, 0f, 0f), null, "", 1);
        }
        // Three hits of 100 take the 300 shield; kinetic meets 30% resistance: 70 - 6 defence.
        // Particle has +25% against heavy hulls: 125 - 6.
        Assert.Equal(0, Hp(app, app.Get(heavy, "shield")));
        // The hull started at 600, so only the three particle hits of 119 reached it.
        Assert.Equal(600 - 3 * 119, Hp(app, heavy));
        // A base resistance of 20% adds to the traits': particle 100 - 6.
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml("<BaseAttr resistanceParticle=\"20\" />");
        // The next hit shows the new resistance only after mainInfo.Apply runs on the unit.
        app.Call(app.Get(heavy, "mainInfo.resistanceListInfo"), "LoadUnit", doc.DocumentElement, null, null, null);
        app.Call(app.Get(heavy, "mainInfo"), "Apply", heavy);
        app.Call(info, "AttackOn", app.Call("TargetPick", "From", heavy, Vec(app, 0f, 0f)), Vec(app, 0f, 0f), null, "", 1);
        Assert.Equal(600 - 3 * 119 - 94, Hp(app, heavy));
    }

    [Fact]
    public void WeaponsTakeTheNearestEnemyInRangeAndDropOneThatLeaves()
    {
        App app = Quiet();
        object me = Unit(app, true, "Middle1", 0f, 0f);
        object far = Unit(app, false, "Heavy2", 0f, 400f), near = Unit(app, false, "Heavy2", 0f, 300f);
        Unit(app, false, "Heavy2", 0f, 700f);
        object finder = app.New("TargetFinder_Weapon2Enemy"), info = app.New("AttackInfo");
        // With a reach of 600, the Heavy2 at y 700 is out of range from the origin, while the ones
        // at 300 and 400 are inside it.
        app.Set(info, "fireDistance", 600f);
        Func<float, float, object> find = (facing, arc) => app.Call(finder, "Find", me, app.Get(me, "transform"), info, facing, arc);
        Assert.Same(near, find(90f, 360f));
        app.Set(app.Get(near, "transform"), "position", Vec(app, 0f, 1000f));
        app.Do("wait 0.3");
        // The same finder drops near once it is at 1000, out of range, and takes far, the next
        // nearest.
        Assert.Same(far, find(90f, 360f));
        finder = app.New("TargetFinder_Weapon2Enemy");
        // A new finder facing -90 with a 90° arc looks away from every enemy, which all stand at
        // positive y, so it finds none.
        Assert.Null(find(-90f, 90f));
        // The unit's locked target replaces a held one that has left range, and is then held.
        finder = app.New("TargetFinder_Weapon2Enemy");
        app.Set(app.Get(near, "transform"), "position", Vec(app, 0f, 300f));
        Assert.Same(near, find(90f, 360f));
        app.Set(app.Get(near, "transform"), "position", Vec(app, 0f, 1000f));
        app.Do("wait 0.3");
        // Set replaces the held near, which has left range, with the given far, and returns far.
        Assert.Same(far, app.Call(finder, "Set", me, app.Get(me, "transform"), info, 90f, 360f, far));
        app.Set(app.Get(near, "transform"), "position", Vec(app, 0f, 300f));
        // With far held, near coming back within range does not take its place.
        Assert.Same(far, find(90f, 360f));
    }

    [Fact]
    public void AYardBuildsOnlyWhatItCanPayAndPointsRecoverToTheirMaximum()
    {
        App app = Quiet();
        object yard = app.Get(BattleMain(app), "player0Building");
        // The player's yard starts with 10 points; it builds 5 and stops there, leaving 0.
        Assert.Equal(5, app.Call(yard, "CreateUnit", 1, 0, 6));
        Assert.Equal(0, app.Get(yard, "point"));
        app.Call(yard, "Update", 60f);
        // 60 s at a point a second would give 60, but points stop at their maximum of 30.
        Assert.Equal(30, app.Get(yard, "point"));
    }

    [Fact]
    public void ALostBaseOrTheLowerBaseAtTimeUpLosesAndTheBattleStops()
    {
        App lost = Quiet();
        BaseHp(lost, 0, 0);
        // The clock line is taken just after the battle ends, and the check after two more seconds
        // shows that it no longer runs.
        string clock = lost.Do("wait 0.1") + lost.Line("Canvas/TextTime");
        Assert.Contains("Defeat", lost.Line("Canvas/BattleEnd/TextResult"));
        lost.Do("wait 2");
        Assert.Equal(clock, lost.Line("Canvas/TextTime"));

        App timeUp = Quiet();
        // At 2000 the enemy base is the lower one. With the timer at 299.9, a 0.2 s wait crosses
        // 300 s, and the player wins.
        BaseHp(timeUp, 1, 2000);
        timeUp.Set(BattleMain(timeUp), "gameTimer", 299.9f);
        timeUp.Do("wait 0.2");
        Assert.Contains("Victory", timeUp.Line("Canvas/BattleEnd/TextResult"));
    }

}
