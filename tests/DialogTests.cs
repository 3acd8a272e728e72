using System.Collections;
using System.Linq;
using Xunit;

public class DialogTests
{
    const string D = "MessageBoxVSDialog/";

    [Fact]
    public void S6MissionPrepareStagePlaysOnceLineByLine()
    {
        App app = FleetTests.Fleet();
        Assert.Contains("Drag a ship", app.Line(D + "Box/TextContent"));
        app.Do("click " + D + "ButtonNext");
        Assert.Contains("TextName text=\"Engineer\"", app.Do("show " + D + "Box"));
        Assert.Contains("Slots image", app.Do("show Canvas/Tutorial"));
        app.Do("click " + D + "ButtonNext");
        Assert.DoesNotContain(D, app.Do("show"));
        Assert.Contains("<Play>Prepare1-MissionPrepare</Play>", app.File("VSDialogPlay.xml"));
        Assert.DoesNotContain("MessageBoxVSDialog", new App(app.dataPath, "VSFleet").Do("show"));
    }

    [Fact]
    public void StagesAreFoundByConditionAndParameterAndOnlyOneTimeOnesAreRemembered()
    {
        App app = new App();
        object prepare = System.Enum.Parse(app.GameType("VSDialogCondition"), "MissionPrepare");
        object once = app.Call("VSDialog", "Find", prepare, 1), again = app.Call("VSDialog", "Find", prepare, 2);
        Assert.Equal("Prepare1", app.Get(once, "name"));
        // Init ran the texts through the localization: a reference and a highlight.
        Assert.Contains("<color=#00ff00ff>Warden</color>", (string)app.Get(((IList)app.Get(once, "dialogItems"))[1], "content"));
        Assert.Null(app.Call("VSDialog", "Find", prepare, 3));
        Assert.Null(app.Call("VSDialog", "Find", System.Enum.Parse(app.GameType("VSDialogCondition"), "BattleWin"), 2));

        object plays = app.Get("VSWorldData", "dialogPlay");
        app.Call(plays, "AddPlay", once);
        app.Call(plays, "AddPlay", again);
        Assert.Null(app.Call("VSDialog", "Find", prepare, 1));
        Assert.NotNull(app.Call("VSDialog", "Find", prepare, 2));
        Assert.DoesNotContain("Prepare2", app.File("VSDialogPlay.xml"));
        App later = new App(app.dataPath);
        Assert.Null(later.Call("VSDialog", "Find", System.Enum.Parse(later.GameType("VSDialogCondition"), "MissionPrepare"), 1));
    }

    const string Drivers = "<VSDriverData><Item name=\"BaseShootGuard\"><Slot state=\"Installed\" driverName=\"Power_1\" level=\"3\" />" +
        "<Slot state=\"Installed\" driverName=\"Gone_1\" level=\"2\" /></Item></VSDriverData>";

    [Fact]
    public void S7InstalledDriversRaiseTheSkillAndTheirBoxShowsTheNextLevelsCost()
    {
        App app = FleetTests.Fleet(0, "VSDriverData", Drivers);
        Assert.Contains("text=\"3<color=#00ff00ff>(+2)</color>\"", app.Line("Canvas/FleetMain/Slots/Skill/Item(Clone)/Level"));
        app.Do("click Canvas/FleetMain/Slots/Skill/Item(Clone)", "click PopupSkillInfoWindow/Buttons/GenericOperButton#2");
        Assert.Contains("Prodigy Lv3: +2 levels (next: 14000 money, 146 blueprints)", app.Line("MessageBoxDriverUp/Slot0"));
        // A driver no longer defined was emptied at the start.
        Assert.Contains("Empty slot", app.Line("MessageBoxDriverUp/Slot1"));
        Assert.Contains("Locked slot", app.Line("MessageBoxDriverUp/Slot4"));
        Assert.Contains("not active", app.Do("show Canvas/FleetMain"));
        Assert.DoesNotContain("not active", app.Do("click MessageBoxDriverUp/ButtonClose", "show Canvas/FleetMain/Slots/Base"));
    }

    [Fact]
    public void DriverRulesWeightedChoiceAllowListsCostsAndPadding()
    {
        App app = FleetTests.Fleet();
        var units = ((IList)app.Get("VS2GenericSourceList", "allUnits")).Cast<object>();
        object light2 = units.First(u => (string)app.Get(u, "name") == "Light2"), heavy1 = units.First(u => (string)app.Get(u, "name") == "Heavy1");
        int first = Enumerable.Range(0, 300).Count(i => (string)app.Get(app.Call("VSDriverDefine", "RandomDriver", light2), "name") == "Attack_1");
        Assert.InRange(first, 160, 240);
        Assert.Null(app.Call("VSDriverDefine", "RandomDriver", heavy1));
        Assert.Equal(new[] { "Cooldown_1", "Power_1" }, ((IList)app.Call("VSDriverDefine", "GetSkillList", "BaseAttackDown")).Cast<string>());

        object attack2 = app.Call("VSDriverDefine", "Get", "Attack_2");
        Assert.Equal(3900, app.Call(attack2, "GetLevelUpMoneyCost", 3, true));
        Assert.Equal(26, app.Call(attack2, "GetLevelBlueprintCost", 3, true));
        Assert.Equal(3000, app.Call(attack2, "GetLevelUpMoneyCost", 1, false));
        Assert.Equal(32, app.Call(attack2, "GetLevelBlueprintCost", 1, false));
        Assert.Equal(14f, app.Call(attack2, "GetValue", 3));

        object data = app.Get("VSWorldData", "driver");
        Assert.Equal(5, ((IList)app.Get(app.Call(data, "GetOrNew", "Heavy1", true), "drivers")).Count);
        app.Call(data, "Save");
        Assert.Contains("<Item name=\"Heavy1\">", app.File("VSDriverData.xml"));
    }
}
