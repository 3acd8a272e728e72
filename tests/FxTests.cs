/*
 * Tests battle effects and the end-of-battle reward through App, using helpers brought in from
 * BattleTests by using static, such as BaseHp, Unit, Quiet, Fire and BattleMain. Battle opens
 * VSBattle on a save holding only PlayerPrefs.txt, whose lines choose the mission or turn on the
 * hp bar option. Target places one enemy at a known spot so Bar can cut its hp bar out of the
 * printed Units tree. Hit damages shield and hull separately. Obj and Sprite assemble bare objects
 * so components can be tested outside prefabs, and checks read saved XML, printed colours and
 * scales, and pool counts after set waits.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static BattleTests;

public class FxTests
{
    /// <summary>
    /// R prefixes the reward panel of the battle end screen.
    /// </summary>
    const string R = "Canvas/BattleEnd/Reward/";

    /// <summary>The battle on a new save holding the player prefs lines.</summary>
    static App Battle(string prefs = "")
    {
        return new App(App.Save("PlayerPrefs.txt", prefs), "VSBattle");
    }

    /// <summary>
    /// Adds up every attr="n" value in the text, so counts spread over several saved entries can be
    /// compared with one shown total. Text with no match sums to 0.
    /// </summary>
    static int Sum(string text, string attr) { return Regex.Matches(text, attr + "=\"(\\d+)\"").Sum(m => int.Parse(m.Groups[1].Value)); }

    [Fact]
    public void B10_AWinGrantsAndSavesTheRewardOpensTheChestAndTheVideoDoublesIt()
    {
        // BaseHp(app, 1, 0) ends this battle as a win, while BaseHp(app, 0, 0) in the last test
        // ends one as a loss.
        App app = Battle("VSSetting_missionSelect=2");
        BaseHp(app, 1, 0);
        string shown = app.Do("wait 0.1", "show " + R);
        Assert.Contains("TextTitle text=\"Reward\"", shown);
        Assert.Matches("Money\\s+Icon image=Money\\s+TextCount text=\"500\"", shown);
        Assert.Matches("Blueprint\\s+Icon image=Blueprint\\s+TextCount text=\"([4-9]|10)\"", shown);
        Assert.Contains("Double image=ChestDouble", shown);
        // The win grants 500 money, 2 bill and 30 product points, and they are already saved.
        Assert.Contains("money=\"500\" bill=\"2\" productPoint=\"30\"", app.File("VSAccount.xml"));
        // The shown blueprint count must equal the sum saved across research entries. Fragments
        // are checked the same way, within 6 to 12.
        Assert.Equal(int.Parse(Regex.Match(shown, "Blueprint\\s+Icon image=Blueprint\\s+TextCount text=\"(\\d+)\"").Groups[1].Value), Sum(app.File("VSResearch2.xml"), "blueprintCount"));
        Match fragments = Regex.Match(shown, "PartFragment\\s+Icon image=PartFragment\\s+TextCount text=\"(\\d+)\"");
        Assert.InRange(int.Parse(fragments.Groups[1].Value), 6, 12);
        Assert.Equal(int.Parse(fragments.Groups[1].Value), Sum(app.File("PartFragment.xml"), "count"));
        // The first reward part's type image names the warehouse file that must now hold a
        // PartData.
        string sub = Regex.Match(shown, "PartList\\s+PartGridButton\\(Clone\\)[\\s\\S]*?Type image=(\\w+)").Groups[1].Value;
        Assert.Contains("<PartData id=", app.File("PartWarehouse/" + sub + ".xml"));

        // The chest opens 0.6 s later with a blueprint line of x2 to x5, and closing it saves
        // chestOpened.
        Assert.Matches("\\w+ blueprint x[2-5]", app.Do("wait 0.6", "show MessageBoxChest"));
        app.Do("click MessageBoxChest/ButtonOk");
        Assert.Contains("chestOpened=\"true\"", app.File("VSMissionPass.xml"));

        // The video doubles each grant: 500 to 1000 money, 2 to 4 bill, 30 to 60 points. The video
        // button then turns off and the chest shows its got image.
        app.Do("click " + R + "ButtonVideo", "click MessageBoxChest/ButtonOk");
        Assert.Contains("money=\"1000\" bill=\"4\" productPoint=\"60\"", app.File("VSAccount.xml"));
        shown = app.Do("show " + R);
        Assert.Matches("Money\\s+Icon image=Money\\s+TextCount text=\"1000\"", shown);
        Assert.Contains("ButtonVideo [button off]", shown);
        Assert.Contains("DoubleGot image=ChestDoubleGot", shown);
        Assert.Contains("scene VSFleet", app.Do("click Canvas/BattleEnd/ButtonReturn", "wait 1"));
        Assert.Contains("image=Base", app.Line("Canvas/FleetMain/Slots/Base/Item(Clone)/Icon"));

        // Mission 1 shows a dialog first, and the chest appears only after Next is clicked.
        app = Battle("VSSetting_missionSelect=1");
        BaseHp(app, 1, 0);
        Assert.Contains("Well fought.", app.Do("wait 1", "show MessageBoxVSDialog"));
        Assert.DoesNotContain("MessageBoxChest", app.Do("show"));
        Assert.Contains("MessageBoxChest", app.Do("click MessageBoxVSDialog/ButtonNext", "show"));
    }

    /// <summary>The enemy's yard emptied; an enemy Middle1 (300 hp, 150 shield) at (0, 300).</summary>
    static object Target(App app) { return Unit(Quiet(app), false, "Middle1", 0f, 300f); }

    /// <summary>What show prints of that unit's hp bar after the wait.</summary>
    static string Bar(App app, string wait)
    {
        // The regex finds the unit printed at (0.0, 300.0). It captures from its UnitHpBar(Clone)
        // up to the next line indented by two spaces, or the end of the text, so only that bar's
        // lines come back. With no bar the result is empty.
        string units = app.Do("wait " + wait, "show Units");
        return Regex.Match(units, @"at \(0\.0, 300\.0\)[\s\S]*?(UnitHpBar\(Clone\)[\s\S]*?)(\n  \S|$)").Groups[1].Value;
    }

    static void Hit(App app, object unit, int shield, int hull)
    {
        // Shield damage goes through the shield object and hull damage through OnDamage with a
        // null source, so each bar can be driven on its own.
        app.Call(app.Get(unit, "shield"), "Damage", shield);
        app.Call(unit, "OnDamage", hull, null);
    }

    [Fact]
    public void B11_AHitBarFadesInFollowingHullAndShieldAndFadesOutAfterTwoQuietSeconds()
    {
        App app = Battle("VSOption_battleShowHpBar=1");
        object unit = Target(app);
        // Before any hit, no panel is printed for the bar.
        Assert.DoesNotContain("Panel", Bar(app, "0.5"));
        Hit(app, unit, 100, 100);
        // 0.1 s after the hit the hull bar is still fading in, at alpha 66.
        Assert.Contains("BarHp sprite=BarHp color=#4CFF4C66", Bar(app, "0.1"));
        string bar = Bar(app, "1");
        // At 1.1 s the hull is at 200 of 300, giving scale 66.7, and the shield at 50 of 150,
        // giving 33.3.
        Assert.Contains("BarHp sprite=BarHp color=#4CFF4CFF at (200.0, 480.0) scale=(66.7, 8.0)", bar);
        Assert.Contains("BarShield sprite=BarShield color=#4CFF4CFF at (200.0, 480.0) scale=(33.3, 6.0)", bar);
        // At 2.0 s the panel is still shown. By 2.9 s its alpha has dropped to 22 as it fades out.
        Assert.Contains("Panel", Bar(app, "0.9"));
        Assert.Contains("BarHp sprite=BarHp color=#4CFF4C22", Bar(app, "0.9"));
        // The shield regains hp from 3 s after the hit, a change that fades the bar in again.
        Assert.Contains("BarShield sprite=BarShield color=#4CFF4CFF at (200.0, 480.0) scale=(40.7, 6.0)", Bar(app, "1.3"));
    }

    [Fact]
    public void BarsTurnRedBelowAThirdShowADownShieldRecoveringAndHideWithTheOption()
    {
        App app = Battle("VSOption_battleShowHpBar=1");
        object unit = Target(app);
        // 300 − 210 leaves 90 hull, under a third of 300, which turns the hull bar red. The
        // emptied shield greys its icon and shows its bar in the recovering blue.
        Hit(app, unit, 150, 210);
        string bar = Bar(app, "1");
        Assert.Contains("BarHp sprite=BarHp color=#FF4C4CFF", bar);
        Assert.Contains("IconShield sprite=IconShield color=#808080FF", bar);
        Assert.Contains("BarShield sprite=BarShield color=#4C99FFFF", bar);
        // With the option off, the panel goes away and a later hit does not bring it back.
        app.Set("VSOption", "battleShowHpBar.val", false);
        Assert.DoesNotContain("Panel", Bar(app, "0.1"));
        Hit(app, unit, 0, 10);
        Assert.DoesNotContain("Panel", Bar(app, "0.5"));
    }

    /// <summary>A new object with these components, under parent's object when one is given.</summary>
    static object Obj(App app, string name, object parent, params string[] types)
    {
        // Component types are looked up by name through GameType before the object is built.
        object go = app.New("UnityEngine.GameObject", name, types.Select(app.GameType).ToArray());
        if (parent != null) app.Set(app.Get(go, "transform"), "parent", app.Get(parent, "transform"));
        return go;
    }

    static object Sprite(App app, string name, object parent)
    {
        // Returns the new object's SpriteRenderer rather than the object itself.
        return app.Call(Obj(app, name, parent, "UnityEngine.SpriteRenderer"), "GetComponent", "SpriteRenderer");
    }

    [Fact]
    public void ASideBarHidesTheShieldIconWhileTheShieldIsDownAndShowsItAgainOnceItRecovers()
    {
        App app = Battle("VSOption_battleShowHpBar=1");
        object unit = Target(app);
        // A vertical bar built as its prefab would be: its fields set before it wakes.
        object root = Obj(app, "SideBar", null);
        // The component is added while the root is inactive and wakes only at SetActive(true),
        // once panel, icons and bars are assigned.
        app.Call(root, "SetActive", false);
        object bar = app.Call(root, "AddComponent", app.GameType("UnitHpBarVerticalAdv"));
        object panel = Obj(app, "Panel", root), panelShield = Obj(app, "PanelShield", panel);
        app.Set(bar, "panel", panel);
        app.Set(bar, "panelShield", panelShield);
        app.Set(bar, "iconHp", Sprite(app, "IconHp", panel));
        app.Set(bar, "barHp", Sprite(app, "BarHp", panel));
        app.Set(bar, "iconShield", Sprite(app, "IconShield", panelShield));
        app.Set(bar, "barShield", Sprite(app, "BarShield", panelShield));
        app.Call(root, "SetActive", true);
        // Init binds the woken bar to the target unit.
        app.Call(bar, "Init", unit);
        // Prints Units after the wait and returns the IconShield line under SideBar. The line is
        // bare IconShield when the icon has no sprite.
        Func<string, string> icon = wait => Regex.Match(app.Do("wait " + wait, "show Units"), @"SideBar[\s\S]*?(IconShield.*)").Groups[1].Value;

        object shield = app.Get(unit, "shield");
        // 150 empties the shield; setting curHp back to 150 restores it.
        app.Call(shield, "Damage", 150);
        Assert.Equal("IconShield", icon("0.5").Trim());
        app.Set(shield, "curHp", 150);
        Assert.Contains("IconShield sprite=", icon("0.1"));
    }

    [Fact]
    public void B12_HitsFlashAndExplosionsPlayThenFreeThemselvesForReuseAndMissileFlamesGrowIn()
    {
        App app = Battle();
        object unit = Target(app);
        // A Small attack on the target's spot plays a Hit.Small effect there.
        object info = app.New("AttackInfo"), at = app.New("UnityEngine.Vector3", 0f, 300f, 0f);
        app.Call(info, "AttackOn", app.Call("TargetPick", "From", unit, at), at, null, "Small", 1);
        // At 0.05 s the core is full blue, by 0.12 s the glow is at half alpha, and by 0.42 s the
        // effect is inactive.
        Assert.Contains("Core sprite=Core color=#4C99FFFF", app.Do("wait 0.05", "show Hit.Small"));
        Assert.Contains("Glow sprite=Glow color=#4C99FF80", app.Do("wait 0.07", "show Hit.Small"));
        Assert.Contains("not active", app.Do("wait 0.3", "show Hit.Small"));

        // _pools maps effect names to their pools, so the test can count free instances.
        var pools = (System.Collections.IDictionary)app.Get("EffectManager", "_pools");
        app.Call(unit, "OnDamage", 1000, null);
        app.Do("wait 1.1");
        // Once the kill's explosion ends, one Explode.Small is free. A second kill takes it,
        // giving 0, and it returns 1.1 s later, giving 1.
        object pool = pools["Explode.Small"];
        Assert.Equal(1, app.Get(pool, "Count"));
        app.Call(Target(app), "OnDamage", 1000, null);
        Assert.Equal(0, app.Get(pool, "Count"));
        app.Do("wait 1.1");
        Assert.Equal(1, app.Get(pool, "Count"));

        // A player missile fired at a new target: its flame core starts small, 0.1 to 0.4 at 0.2
        // s, and grows to 1.0 to 1.2 by 0.8 s.
        Fire(app, Unit(app, true, "Missile1", 0f, -300f));
        Target(app);
        string shots = app.Do("wait 0.2", "show Bullets");
        Assert.Matches(@"Flame\s+Core sprite=Core color=#B8D6FFFF at \S+ \S+ scale=\(0\.[1-4]", shots);
        Assert.Matches(@"Flame\s+Core sprite=Core color=#B8D6FFFF at \S+ \S+ scale=\(1\.[0-2]", app.Do("wait 0.6", "show Bullets"));
    }

    [Fact]
    public void AHaloLitAgainDuringItsFadeOutStaysLitAndADroneTakesItsRendererColour()
    {
        App app = Battle();
        object halo = app.Call(Obj(app, "Halo", null, "UnityEngine.SpriteRenderer", "HaloEffect"), "GetComponent", "HaloEffect");
        // Stop with 1 starts a one second fade; a Play 0.3 s into that fade must leave the halo
        // lit a second later.
        app.Call(halo, "Play");
        app.Call(halo, "Stop", 1f);
        app.Do("wait 0.3");
        app.Call(halo, "Play");
        Assert.Equal("Halo sprite=none at (0.0, 0.0)", app.Do("wait 1", "show Halo").Trim());
        app.Call(halo, "Stop", 1f);
        app.Do("wait 0.3");
        // Play with a colour: (1, 0.5, 0, 1) prints as #FF8000FF.
        app.Call(halo, "Play", app.New("UnityEngine.Color", 1f, 0.5f, 0f, 1f));
        Assert.Equal("Halo sprite=none color=#FF8000FF at (0.0, 0.0)", app.Do("wait 1", "show Halo").Trim());

        // The drone's renderer colour (0.3, 0.6, 1) prints as #4C99FF, which SpriteDrone must keep
        // once it is added.
        object drone = Obj(app, "Drone", null, "UnityEngine.SpriteRenderer");
        app.Set(app.Call(drone, "GetComponent", "SpriteRenderer"), "color", app.New("UnityEngine.Color", 0.3f, 0.6f, 1f, 1f));
        app.Call(drone, "AddComponent", app.GameType("SpriteDrone"));
        Assert.Matches("Drone sprite=none color=#4C99FF", app.Do("wait 0.1", "show Drone"));
    }

    [Fact]
    public void B13_TheCameraFitsTheLongScreenAndItsSafeAreaAndShakesOnTheBasesExplosion()
    {
        App app = Battle();
        // A 1080 by 2400 screen whose safe area starts 100 px up and is 2200 px tall leaves 100 px
        // at top and bottom. The scene is reloaded so the camera fitters read these values.
        app.Set("UnityEngine.Screen", "width", 1080);
        app.Set("UnityEngine.Screen", "height", 2400);
        app.Call("UnityEngine.Screen", "set_safeArea", app.New("UnityEngine.Rect", 0f, 100f, 1080f, 2200f));
        app.Do("scene VSBattle");
        foreach (object fit in app.All("VSBattleCameraAdjust").Concat(app.All("VSBattleCameraAdjustFollower")))
        {
            object settings = app.Get(app.Call(app.Get(fit, "gameObject"), "GetComponent", "tk2dCamera"), "CameraSettings");
            Assert.Equal(0.35f, app.Get(settings, "orthographicPixelsPerMeter"));
            // Rect y is the bottom inset as a fraction of screen height: 100 / 2400.
            Assert.Equal(100f / 2400f, app.Get(app.Get(settings, "rect"), "y"));
        }
        object shake = app.All("ShakeCamera")[0], camera = app.Get(shake, "transform");
        // The camera rests at y −350.
        Assert.Equal("(0.0, -350.0, 0.0)", app.Get(camera, "position").ToString());

        BaseHp(app, 1, 0);
        // At a phone's frame the swings move the camera off its rest, then it rests again.
        float[] offsets = Enumerable.Range(0, 30).Select(i =>
        {
            app.Do("wait 0.01");
            return System.Math.Abs((float)app.Get(camera, "position.x")) + System.Math.Abs((float)app.Get(camera, "position.y") + 350f);
        }).ToArray();
        Assert.Contains(offsets, d => d > 1f);
        object end = app.Get(app.All("VSBattleEndUI")[0], "transform");
        // The end UI is inset 100 at both ends, matching the safe-area margins.
        Assert.Equal("(0.0, 100.0)", app.Get(end, "offsetMin").ToString());
        Assert.Equal("(0.0, -100.0)", app.Get(end, "offsetMax").ToString());
        Assert.Equal(0.4f, app.Get(app.Call(app.Get(app.Get(end, "parent"), "gameObject"), "GetComponent", "CanvasScaler"), "matchWidthOrHeight"));
        app.Do("wait 1");
        // A second later the shake has ended and the camera is back at rest.
        Assert.Equal("(0.0, -350.0, 0.0)", app.Get(camera, "position").ToString());
    }

    [Fact]
    public void ALostBattleGrantsOnlyWhatItBroughtInWithNoChestAndNoVideo()
    {
        App app = Battle();
        // The 40 money gathered in battle before the base falls is all the defeat pays: no bill,
        // chest or video.
        app.Set(BattleMain(app), "moneyBattleGet", 40);
        BaseHp(app, 0, 0);
        string shown = app.Do("wait 0.1", "wait 1", "show " + R, "show");
        Assert.Contains("TextTitle text=\"Reward: defeat\"", shown);
        Assert.Matches("Money\\s+Icon image=Money\\s+TextCount text=\"40\"", shown);
        Assert.DoesNotContain("ButtonVideo", shown);
        Assert.DoesNotContain("Chest", shown);
        Assert.Contains("money=\"40\" bill=\"0\"", app.File("VSAccount.xml"));
    }
}
