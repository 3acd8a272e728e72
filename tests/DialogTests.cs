/*
 * Checks dialog stages and the driver upgrade box by reflection through App. FleetTests.Fleet
 * opens the fleet scene on a prepared save, click lines step through the boxes, and the XML files
 * written to the save folder show what was kept. A second App on the same dataPath checks that a
 * result comes back only through those files.
 */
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
        // The second line of the stage also brings up the tutorial's Slots image.
        Assert.Contains("Slots image", app.Do("show Canvas/Tutorial"));
        app.Do("click " + D + "ButtonNext");
        Assert.DoesNotContain(D, app.Do("show"));
        // Finishing the stage writes its name to VSDialogPlay.xml, and a later start of VSFleet on
        // that folder no longer shows it.
        Assert.Contains("<Play>Prepare1-MissionPrepare</Play>", app.File("VSDialogPlay.xml"));
        Assert.DoesNotContain("MessageBoxVSDialog", new App(app.dataPath, "VSFleet").Do("show"));
    }

    [Fact]
    public void StagesAreFoundByConditionAndParameterAndOnlyOneTimeOnesAreRemembered()
    {
        App app = new App();
        object prepare = System.Enum.Parse(app.GameType("VSDialogCondition"), "MissionPrepare");
        // Find takes a condition and a parameter: MissionPrepare with 1 gives Prepare1, with 3
        // gives nothing, and BattleWin with 2 gives nothing.
        object once = app.Call("VSDialog", "Find", prepare, 1), again = app.Call("VSDialog", "Find", prepare, 2);
        Assert.Equal("Prepare1", app.Get(once, "name"));
        // Init ran the texts through the localization: a reference and a highlight.
        Assert.Contains("<color=#00ff00ff>Warden</color>", (string)app.Get(((IList)app.Get(once, "dialogItems"))[1], "content"));
        Assert.Null(app.Call("VSDialog", "Find", prepare, 3));
        Assert.Null(app.Call("VSDialog", "Find", System.Enum.Parse(app.GameType("VSDialogCondition"), "BattleWin"), 2));

        object plays = app.Get("VSWorldData", "dialogPlay");
        app.Call(plays, "AddPlay", once);
        app.Call(plays, "AddPlay", again);
        // After both stages are played, only the one-time stage stops being found; the other is
        // still found and is not written to the file.
        Assert.Null(app.Call("VSDialog", "Find", prepare, 1));
        Assert.NotNull(app.Call("VSDialog", "Find", prepare, 2));
        Assert.DoesNotContain("Prepare2", app.File("VSDialogPlay.xml"));
        App later = new App(app.dataPath);
        Assert.Null(later.Call("VSDialog", "Find", System.Enum.Parse(later.GameType("VSDialogCondition"), "MissionPrepare"), 1));
    }

    /// <summary>
    /// Gone_1 is not among the defined drivers, so that slot is emptied when the program starts.
    /// </summary>
    const string Drivers = "<VSDriverData><Item name=\"BaseShootGuard\"><Slot state=\"Installed\" driverName=\"Power_1\" level=\"4\" />" +
        "<Slot state=\"Installed\" driverName=\"Gone_1\" level=\"2\" /></Item></VSDriverData>";
    const string B = "MessageBoxDriverUp/";

    [Fact]
    public void S7InstalledDriversRaiseTheSkillAndTheirBoxLevelsThemUpAndFillsEmptySlots()
    {
        // The money given, 18600, equals the level-up cost shown for Lv4, so paying it leaves
        // money at 0.
        App app = FleetTests.Fleet(18600, "VSDriverData", Drivers, "VSResearch2", "<VSResearch><Item name=\"BaseShootGuard\" blueprintCount=\"194\" /></VSResearch>");
        Assert.Contains("text=\"3<color=#00ff00ff>(+2)</color>\"", app.Line("Canvas/FleetMain/Slots/Skill/Item(Clone)/Level"));
        // The skill's info window opens first, and its second operation button opens the driver
        // box.
        app.Do("click Canvas/FleetMain/Slots/Skill/Item(Clone)", "click PopupSkillInfoWindow/Buttons/GenericOperButton#2");
        Assert.Contains("Prodigy Lv4: +2.5 levels (next: 18600 money, 194 blueprints)", app.Line(B + "Slot0"));
        // A driver no longer defined was emptied at the start.
        Assert.Contains("Empty slot", app.Line(B + "Slot1"));
        Assert.Contains("Locked slot", app.Line(B + "Slot4"));
        // The level up pays the shown cost in money and the skill's blueprints, and saves.
        Assert.Contains("Prodigy Lv5: +3 levels (next: 23200 money, 242 blueprints)", app.Do("click " + B + "Slot0", "show " + B + "Slot0"));
        Assert.Contains("level=\"5\"", app.File("VSDriverData.xml"));
        Assert.Contains("money=\"0\"", app.File("VSAccount.xml"));
        Assert.Contains("\"BaseShootGuard\" blueprintCount=\"0\"", app.File("VSResearch2.xml"));
        // The blueprints were spent down to 0, short of the 242 that Lv5 needs, so the level stays
        // at 5.
        Assert.Contains("Not enough blueprints.", app.Do("click " + B + "Slot0", "show PopupTextWindow"));
        Assert.Contains("Lv5", app.Line(B + "Slot0"));
        // The skill allows only Cooldown drivers.
        Assert.Contains("Quick hands Lv1", app.Do("click " + B + "Slot1", "show " + B + "Slot1"));
        Assert.Contains("driverName=\"Cooldown_1\" level=\"1\"", app.File("VSDriverData.xml"));
        Assert.Contains("not active", app.Do("show Canvas/FleetMain"));
        Assert.Contains("text=\"4<color=#00ff00ff>(+3)</color>\"", app.Do("click " + B + "ButtonClose", "show Canvas/FleetMain/Slots/Skill"));
    }

    [Fact]
    public void DriverRulesWeightedChoiceAllowListsCostsAndPadding()
    {
        App app = FleetTests.Fleet();
        var units = ((IList)app.Get("VS2GenericSourceList", "allUnits")).Cast<object>();
        object light2 = units.First(u => (string)app.Get(u, "name") == "Light2"), heavy1 = units.First(u => (string)app.Get(u, "name") == "Heavy1");
        // Over 300 draws for a Light2, Attack_1 must come up 160 to 240 times, which leaves room
        // for chance around its weight.
        int first = Enumerable.Range(0, 300).Count(i => (string)app.Get(app.Call("VSDriverDefine", "RandomDriver", light2), "name") == "Attack_1");
        Assert.InRange(first, 160, 240);
        // No driver can be drawn for a Heavy1, so the call returns null.
        Assert.Null(app.Call("VSDriverDefine", "RandomDriver", heavy1));
        Assert.Equal(new[] { "Cooldown_1", "Power_1" }, ((IList)app.Call("VSDriverDefine", "GetSkillList", "BaseAttackDown")).Cast<string>());

        object attack2 = app.Call("VSDriverDefine", "Get", "Attack_2");
        Assert.Equal(3900, app.Call(attack2, "GetLevelUpMoneyCost", 3, true));
        Assert.Equal(26, app.Call(attack2, "GetLevelBlueprintCost", 3, true));
        Assert.Equal(3000, app.Call(attack2, "GetLevelUpMoneyCost", 1, false));
        Assert.Equal(32, app.Call(attack2, "GetLevelBlueprintCost", 1, false));
        Assert.Equal(14f, app.Call(attack2, "GetValue", 3));

        object data = app.Get("VSWorldData", "driver");
        // GetOrNew with true makes Heavy1's entry with five slots, and Save writes it to
        // VSDriverData.xml.
        Assert.Equal(5, ((IList)app.Get(app.Call(data, "GetOrNew", "Heavy1", true), "drivers")).Count);
        app.Call(data, "Save");
        Assert.Contains("<Item name=\"Heavy1\">", app.File("VSDriverData.xml"));
    }
}
