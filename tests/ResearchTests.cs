/*
 * Research tests start from FleetTests.Fleet with a chosen amount of money. Through Ready, they
 * also start with 12 Middle2 blueprints. They click through the tech tree, call the research
 * object on VSWorldData directly, and run tech effects into fresh GlobalChars. Game enums are
 * parsed by name through GameType. One battle test uses BattleTests helpers to measure a research
 * bonus as damage dealt.
 */
using System.Collections;
using System.Linq;
using Xunit;

public class ResearchTests
{
    const string T = "MessageBoxTechTree/", Tech = "Canvas/FleetMain/ButtonPlay/Tech";

    static App Ready(int money)
    {
        // Middle2 needs 10 blueprints, as the "12/10" progress shows, so 12 makes it ready.
        return FleetTests.Fleet(money, "VSResearch2", "<VSResearch><Item name=\"Middle2\" blueprintCount=\"12\" /></VSResearch>");
    }

    [Fact]
    public void R1TabsFillTheCardsUnlockPaysCompletesAndTheBadgeGoesOut()
    {
        App app = Ready(5000);
        Assert.Contains("Spin image", app.Do("show " + Tech));
        app.Do("click " + Tech, "click " + T + "Tabs/Middle", "wait 0.5");
        Assert.Contains("Warden", app.Line(T + "Content2/Card1/Name"));
        Assert.Contains("12/10", app.Line(T + "Content2/Card1/TextProgress"));
        app.Do("click " + T + "Content2/Card1/ButtonUnlock");
        Assert.Contains("[button off]", app.Line(T + "Content2/Card1/ButtonUnlock"));
        // Unlocking took 800, from 5000 down to 4200.
        Assert.Contains("money=\"4200\"", app.File("VSAccount.xml"));
        Assert.Contains("name=\"Middle2\" blueprintCount=\"12\" complete=\"true\"", app.File("VSResearch2.xml"));
        Assert.Contains("<Unit name=\"Middle2\"", app.File("VSFleet.xml"));
        app.Do("click " + T + "ButtonClose");
        // The Spin badge on the Tech button goes once nothing is ready.
        Assert.DoesNotContain("Spin", app.Do("show " + Tech));
    }

    [Fact]
    public void LevelUpButtonRaisesAUnitAndShowsTheCostInRedWhenShort()
    {
        App app = Ready(150);
        // With 150 money, the first level-up costs 100 and leaves 50. The next costs 200, more
        // than 50, so it is shown in red.
        app.Do("click " + Tech, "down " + T + "Content1/Card0", "click " + T + "Info/LevelUp/Button");
        Assert.Contains("Level 2", app.Line(T + "Info/Level"));
        Assert.Equal(50, app.Get("VSWorldData", "account.money"));
        Assert.Contains("text=\"200 money\" color=#FF0000FF", app.Line(T + "Info/LevelUp/TextCost"));
        Assert.Contains("level=\"2\"", app.File("VSFleet.xml"));
        app.Do("click " + T + "Tabs/Middle", "wait 0.5", "down " + T + "Content2/Card1");
        // The Middle2 unit shows a level-up cost of 150.
        Assert.Contains("text=\"150 money\"", app.Line(T + "Info/LevelUp/TextCost"));
    }

    [Fact]
    public void ResearchRulesReadyNeedsBlueprintsUnlockNeedsMoney()
    {
        App app = Ready(100);
        object research = app.Get("VSWorldData", "reserach");
        Assert.Equal(true, app.Call(research, "IsResearchReady", "Middle2"));
        Assert.Equal(false, app.Call(research, "IsResearchReady", "Heavy3"));
        // Heavy3 needs 20 blueprints and has none.
        Assert.Equal("0/20", app.Call(research, "GetResearchProgress", "Heavy3"));
        // An item the fleet already holds counts as researched, so it is never ready again.
        Assert.Equal(true, app.Call(research, "IsResearchComplete", "Light2"));
        Assert.Equal(false, app.Call(research, "IsResearchReady", "Light1"));
        // HasReady checks by source kind and defence class. Middle has Middle2 ready, and Heavy
        // has nothing ready.
        Assert.Equal(true, app.Call(research, "HasReady", Kind(app, "Unit"), Defence(app, "Middle")));
        Assert.Equal(false, app.Call(research, "HasReady", Kind(app, "Unit"), Defence(app, "Heavy")));

        app.Do("click " + Tech, "click " + T + "Tabs/Middle", "wait 0.5", "click " + T + "Content2/Card1/ButtonUnlock");
        // With only 100 money the unlock is refused, and neither completion nor money changes.
        Assert.Contains("Not enough money.", app.Line("PopupTextWindow"));
        Assert.Equal(false, app.Call(research, "IsResearchComplete", "Middle2"));
        Assert.Equal(100, app.Get("VSWorldData", "account.money"));
    }

    static object Kind(App app, string name) { return System.Enum.Parse(app.GameType("VS2GenericSource+GenericType"), name); }

    static object Defence(App app, string name) { return System.Enum.Parse(app.GameType("DefenceType"), name); }

    [Fact]
    public void R2BaseLevelsOpenResearchWhoseTraitsGrowWithItsLevel()
    {
        App app = FleetTests.Fleet(1000);
        app.Do("click Canvas/FleetMain/Slots/Base", "click Canvas/FleetMain/BaseInfo/Buttons/GenericOperButton");
        // The base's generic button writes LightAttackAdd at level 1.
        Assert.Contains("type=\"LightAttackAdd\" level=\"1\"", app.File("VSTechData.xml"));
        app.Do("click " + Tech, "click " + T + "ButtonClose");
        object player = ((IList)app.Get("GlobalBattle", "chars"))[0];
        var light = ((IList)app.Call(player, "GetDefenceTypeChars", Defence(app, "Light"))).Cast<object>();
        // At level 1, Light units get one trait with value 5.
        Assert.Equal(new object[] { 5f }, light.Select(c => app.Get(c, "value")));

        object chars = app.New("GlobalChars");
        // MiddleCrit at level 3 yields two Middle traits, with values 6 and 30.
        app.Call("VSTechFunc", "RunTechCharFunc", app.Call("VSTechDefine", "Get", TechType(app, "MiddleCrit")), 3, chars);
        var middle = ((IList)app.Call(chars, "GetDefenceTypeChars", Defence(app, "Middle"))).Cast<object>();
        Assert.Equal(new object[] { 6f, 30f }, middle.Select(c => app.Get(c, "value")));
        app.Call("VSTechFunc", "RunTechCharFunc", app.Call("VSTechDefine", "Get", TechType(app, "CommonBasePowerUp")), 2, chars);
        // CommonBasePowerUp at level 2 adds two Turret traits.
        Assert.Equal(2, ((IList)app.Call(chars, "GetOrCreateUnitNameChars", "Turret")).Count);
    }

    [Fact]
    public void R2_LightAttackResearchRaisesALight1sShotsInBattle()
    {
        App app = BattleTests.Quiet(new App(App.Save("VSTechData", "<VSTech><Tech type=\"LightAttackAdd\" level=\"2\" /></VSTech>"), "VSBattle"));
        object target = BattleTests.Unit(app, false, "Heavy2", 0f, 300f);
        BattleTests.Fire(app, BattleTests.Unit(app, true, "Light1", 0f, -300f));
        // Waits up to 30 steps of 0.1 s, stopping as soon as the target leaves 700 HP.
        for (int i = 0; i < 30 && BattleTests.Hp(app, target) == 700; i++) app.Do("wait 0.1");
        // A shot of 12 less Heavy2's 8 defence does 4; two levels of +5% make the 12 a 13: 5.
        Assert.Equal(695, BattleTests.Hp(app, target));
    }

    static object TechType(App app, string type) { return System.Enum.Parse(app.GameType("VSTechType"), type); }

    [Fact]
    public void GreedRewardIsThreePlusTechPlusATenthALevelTruncated()
    {
        App app = new App();
        // The asserted values fit 3, plus the tech bonus, plus a tenth of (level − 1) truncated.
        // Level 1 gives 3 and level 11 gives 4, and level 10 with a bonus of 2 gives 3 + 2 + 0 =
        // 5.
        Assert.Equal(3, app.Call("VSGlobalBattle", "GetGreedMoney", 1));
        Assert.Equal(4, app.Call("VSGlobalBattle", "GetGreedMoney", 11));
        app.Set("VSGlobalBattle", "greedTechMoneyAdd", 2);
        app.Set("VSGlobalBattle", "greedTechProbAdd", 1.5f);
        Assert.Equal(5, app.Call("VSGlobalBattle", "GetGreedMoney", 10));
        // The two results differ by exactly the 1.5 set above: 8.5 with true and 7 with false.
        Assert.Equal(8.5f, app.Call("VSGlobalBattle", "GetGreedProb", true));
        Assert.Equal(7f, app.Call("VSGlobalBattle", "GetGreedProb", false));
    }
}
