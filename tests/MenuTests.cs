/*
 * Each test drives a fresh App through commands and reads back its scene dumps, saved files and
 * fields. A second App on the same data path checks that settings and options survive a restart.
 * The main menu's star field is checked by star count and depth layer. The world-map banner is
 * driven by hand-written mission-pass saves, and a battle's outcome decides whether its mission is
 * written as passed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SettingsAndOptionsAreReadBackAfterARestart()
    {
        App first = new App();
        first.Do("click MessageBoxStory/ButtonOk", "wait 1");
        first.Set("VSSetting", "isHard", true);
        first.Set("VSOption", "soundEnable.val", false);

        // The first play stored mission 0, which Load once read under other keys as the default 1.
        App later = new App(first.dataPath);
        Assert.Equal(0, later.Get("VSSetting", "missionSelect"));
        Assert.Equal(true, later.Get("VSSetting", "isHard"));
        Assert.Equal(false, later.Get("VSOption", "soundEnable.val"));
        // A later play starts the music, which only plays with the sound option on.
        Assert.Equal(false, later.Get("VSAudioPlayer", "_instance._bgm.isPlaying"));
        later.Set("VSOption", "soundEnable.val", true);
        // A third App on the same data path starts with the sound option now on, so its music is
        // expected to be playing.
        Assert.Equal(true, new App(first.dataPath).Get("VSAudioPlayer", "_instance._bgm.isPlaying"));
    }

    [Fact]
    public void MainMenuLaysStarsOverTheGridEachOnADepthLayer()
    {
        App app = new App();
        // Counts "Star(Clone)" entries in the Background dump. A tenth of 18 × 25 = 450 cells is
        // about 45 cells, and one to three stars in each gives roughly 45 to 135, which sits
        // inside the wider 20 to 150 range.
        int stars = Regex.Matches(app.Do("scene VSMainMenu", "show Background"), "Star\\(Clone\\)").Count;
        // About a tenth of the 18 x 25 cells hold one to three stars each.
        Assert.InRange(stars, 20, 150);
        // Reads each VSStar's public depthLayer field by reflection. The list must be as long as
        // the star count and hold exactly the layers 0, 1 and 2.
        var layers = app.All("VSStar").Select(s => (int)s.GetType().GetField("depthLayer").GetValue(s)).ToList();
        Assert.Equal(stars, layers.Count);
        Assert.Equal(new[] { 0, 1, 2 }, layers.Distinct().OrderBy(l => l));
    }

    static string Banner(params int[] passed)
    {
        // Writes a VSMissionPass save with one passed Mission element per id, so Banner(3, 5)
        // writes two and Banner() writes none. It then dumps the world-map Canvas from a new App
        // started on that save.
        return new App(App.Save("VSMissionPass", "<VSMissionPass>" + string.Concat(passed.Select(id => "<Mission id=\"" + id + "\" pass=\"true\" />")) + "</VSMissionPass>"))
            .Do("scene VSWorldMap", "show Canvas");
    }

    [Fact]
    public void WorldMapBannerFollowsTheHighestMissionPassedAndHidesPast40()
    {
        string none = Banner();
        Assert.Contains("Mission image=none color=#FFFF00FF", none);
        Assert.Contains("Text text=\"Pass mission 3 for a new part\"", none);
        Assert.Contains("Icon image=Human_MF_Mini", none);

        string five = Banner(3, 5);
        Assert.Contains("color=#0000FFFF", five);
        Assert.Contains("Pass mission 10 for a new base skill", five);
        Assert.Contains("Icon image=BaseShootGuard", five);

        // The highest passed wins, whatever lies between.
        string late = Banner(10, 33);
        Assert.Contains("color=#FF8000FF", late);
        Assert.Contains("Pass mission 40", late);
        Assert.Contains("Icon image=SP_Human_WH_MLSP300", late);

        // Once 40 is among the passed missions, no Mission entry appears in the dump at all.
        Assert.DoesNotContain("Mission", Banner(33, 40));
    }

    [Fact]
    public void S5_AWonBattlePassesItsMissionAndTheBannerMovesOnWhileALossPassesNothing()
    {
        // Selects mission 3, so both battles below play that mission from the same save.
        string save = App.Save("PlayerPrefs.txt", "VSSetting_missionSelect=3");
        App lost = new App(save, "VSBattle");
        BattleTests.BaseHp(lost, 0, 0);
        lost.Do("wait 0.1");
        Assert.Equal(false, lost.Call(lost.Get("VSWorldData", "missionPass"), "IsPass", 3));

        App won = new App(save, "VSBattle");
        BattleTests.BaseHp(won, 1, 0);
        won.Do("wait 0.1");
        // The pass is read from the file straight after the battle, before any menu is clicked
        // through.
        Assert.Contains("<Mission id=\"3\" pass=\"true\"", won.File("VSMissionPass.xml"));
        won.Do("wait 1", "click MessageBoxChest/ButtonOk", "click Canvas/BattleEnd/ButtonReturn", "wait 1", "click Canvas/FleetMain/ButtonPlay/Return", "wait 1");
        // With mission 3 passed, the banner points at mission 5. Banner() with nothing passed
        // pointed at 3.
        Assert.Contains("Pass mission 5 for a new part", won.Line("Canvas/Mission/Text"));
    }
}
