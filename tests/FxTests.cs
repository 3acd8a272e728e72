using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FxTests
{
    const string R = "Canvas/BattleEnd/Reward/";

    /// <summary>The battle on a save holding the given player prefs lines and a researched Light1.</summary>
    static App Battle(string prefs = "")
    {
        string dir = App.NewFolder();
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), prefs);
        File.WriteAllText(Path.Combine(dir, "VSResearch2.xml"), "<VSResearch><Item name=\"Light1\" blueprintCount=\"0\" /></VSResearch>");
        return new App(dir, "VSBattle");
    }

    static object Main(App app) { return app.Get("VS2BattleMain", "instance"); }

    static void BaseHp(App app, int side, int hp) { app.Set(((Array)app.Get(Main(app), "unitBase")).GetValue(side), "curHp", hp); }

    [Fact]
    public void B10_AWinGrantsAndSavesTheRewardOpensTheChestAndTheVideoDoublesIt()
    {
        App app = Battle("VSSetting_missionSelect=2");
        BaseHp(app, 1, 0);
        string shown = app.Do("wait 0.1", "show " + R);
        Assert.Contains("TextTitle text=\"Reward\"", shown);
        Assert.Matches("Money\\s+Icon image=Money\\s+TextCount text=\"500\"", shown);
        Assert.Matches("Bill\\s+Icon image=Bill\\s+TextCount text=\"2\"", shown);
        Assert.Matches("Blueprint\\s+Icon image=Blueprint\\s+TextCount text=\"([4-9]|10)\"", shown);
        Assert.Contains("Double image=ChestDouble", shown);
        Assert.Contains("money=\"500\" bill=\"2\" productPoint=\"30\"", app.File("VSAccount.xml"));
        int blueprints = int.Parse(Regex.Match(app.File("VSResearch2.xml"), "blueprintCount=\"(\\d+)\"").Groups[1].Value);
        Assert.InRange(blueprints, 4, 10);

        Assert.Contains("Light1 blueprint", app.Do("wait 0.6", "show MessageBoxChest"));
        app.Do("click MessageBoxChest/ButtonOk");
        Assert.Contains("chestOpened=\"true\"", app.File("VSMissionPass.xml"));

        app.Do("click " + R + "ButtonVideo", "click MessageBoxChest/ButtonOk");
        Assert.Contains("money=\"1000\" bill=\"4\" productPoint=\"60\"", app.File("VSAccount.xml"));
        shown = app.Do("show " + R);
        Assert.Matches("Money\\s+Icon image=Money\\s+TextCount text=\"1000\"", shown);
        Assert.Contains("ButtonVideo [button off]", shown);
        Assert.Contains("DoubleGot image=ChestDoubleGot", shown);
        Assert.Contains("VSFleet", app.Do("click Canvas/BattleEnd/ButtonReturn"));
    }
}
