/*
 * Tests the fleet screen through App. Fleet builds a save from an account with the given money
 * plus any extra path and XML pairs, and opens VSFleet. The tests click and drag slot items, then
 * check icon lines and the saved VSFleetInUse, VSAccount, VSFleet and VSInfo files. Slots such as
 * Unit0 to Unit4, Custom0, Base, Turret and Skill hold the fleet in use. The UnitView and ItemView
 * grids are the lists that items are dragged from and back to. The last tests start App with no
 * save to check the definitions loaded at startup.
 */
using System.Linq;
using Xunit;

public class FleetTests
{
    const string P = "Canvas/FleetMain/", I = "/Item(Clone)";

    /// <summary>The fleet screen on a new player's save with this money and these save files.</summary>
    internal static App Fleet(int money = 0, params string[] files)
    {
        return new App(App.Save(new[] { "VSAccount", "<Account money=\"" + money + "\" />" }.Concat(files).ToArray()), "VSFleet");
    }

    /// <summary>
    /// Reads the icon line of the cloned item under the given slot path.
    /// </summary>
    static string Icon(App app, string at) { return app.Line(P + at + I + "/Icon"); }

    /// <summary>Custom units Alpha (1) and Beta (2), Beta in the first custom slot.</summary>
    static readonly string[] Customs = {
        "Unit/1", "<Unit><Info name=\"Custom1\" /><Data nickName=\"Alpha\" /><Root id=\"100001\" /></Unit>",
        "Unit/2", "<Unit><Info name=\"Custom1\" /><Data nickName=\"Beta\" /><Root id=\"100002\" /></Unit>",
        "PartWarehouse/MainFrame", "<PartWarehouse><PartData id=\"100001\" name=\"Frigate\" level=\"1\" /><PartData id=\"100002\" name=\"Frigate\" level=\"1\" /></PartWarehouse>",
        "VSFleetInUse", "<VSFleetInUse><Unit>Light1</Unit><Unit>Middle1</Unit><Unit>Missile1</Unit><Unit>Heavy1</Unit><Unit>Heavy2</Unit>" +
            "<Turret>Turret</Turret><Skill>BaseShootGuard</Skill><CustomUnit>2</CustomUnit><CustomUnit>0</CustomUnit></VSFleetInUse>" };

    [Fact]
    public void F1OpensWithTheSlotsInUseAndGetsTheCategoryAndFilterBack()
    {
        // With no VSFleetInUse given, the slots show a starting fleet: base, BaseShootGuard skill,
        // turret, Heavy2 in Unit4 and an empty custom slot.
        App app = Fleet();
        Assert.Contains("image=Base", Icon(app, "Slots/Base"));
        Assert.Contains("image=BaseShootGuard", Icon(app, "Slots/Skill"));
        Assert.Contains("image=Turret", Icon(app, "Slots/Turret"));
        Assert.Contains("image=Heavy2", Icon(app, "Slots/Unit4"));
        Assert.Contains("image=None", Icon(app, "Slots/Custom0"));
        // After choosing the unit category and the Heavy filter, leaving for the world map and
        // coming back must restore both. The grid still lists Heavy3 and not Light2.
        app.Do("click " + P + "Types/Unit", "click " + P + "UnitView/Filters/Heavy", "scene VSWorldMap", "scene VSFleet");
        string grid = app.Do("show " + P + "UnitView/Grid");
        Assert.Contains("Heavy3", grid);
        Assert.DoesNotContain("Light2", grid);
    }

    [Fact]
    public void F2CategoryClicksSwapThePanelsTabsAndLists()
    {
        App app = Fleet();
        // The base category is active on open, so BaseInfo names the station.
        Assert.Contains("Name text=\"Station\"", app.Do("show " + P + "BaseInfo"));
        // Switching to turrets moves the highlight from Base to Turret, turns off BaseInfo and
        // lists Turret2 in the item grid.
        app.Do("click " + P + "Types/Turret");
        Assert.Contains("Turret2", app.Do("show " + P + "ItemView/Grid"));
        Assert.Contains("Highlight image=none", app.Do("show " + P + "Types/Turret"));
        Assert.DoesNotContain("image", app.Line(P + "Types/Base/Highlight"));
        Assert.Contains("not active", app.Do("show " + P + "BaseInfo"));
        // Clicking the skill slot switches the item grid to skills.
        app.Do("click " + P + "Slots/Skill");
        Assert.Contains("BaseAttackDown", app.Do("show " + P + "ItemView/Grid"));
    }

    [Fact]
    public void F3FilterNarrowsTheUnitListAndASecondClickClearsIt()
    {
        App app = Fleet();
        // With SkillPoint on, the first slot shows Middle2 locked and the second item is inactive.
        app.Do("click " + P + "Types/Unit", "click " + P + "UnitView/Filters/SkillPoint");
        Assert.Contains("Middle2", app.Line(P + "UnitView/Grid/Slot" + I + "/IconLocked"));
        Assert.Contains("not active", app.Do("show " + P + "UnitView/Grid/Slot#2" + I));
        // Light replaces that filter. Clicking Light a second time clears it, and the full list
        // returns with Heavy3 locked in the third slot.
        app.Do("click " + P + "UnitView/Filters/Light");
        Assert.Contains("image=Light2", Icon(app, "UnitView/Grid/Slot"));
        Assert.Contains("not active", app.Do("show " + P + "UnitView/Grid/Slot#2" + I));
        app.Do("click " + P + "UnitView/Filters/Light");
        Assert.Contains("Heavy3", app.Line(P + "UnitView/Grid/Slot#3" + I + "/IconLocked"));
    }

    [Fact]
    public void F4DragSwapsIntoAFullSlotAndSaves()
    {
        App app = Fleet();
        // Light2, the first grid item, dropped on Unit0 takes that slot, and Light1 moves back
        // into the list at the same place.
        app.Do("click " + P + "Types/Unit", "drag " + P + "UnitView/Grid/Slot" + I + " " + P + "Slots/Unit0");
        Assert.Contains("image=Light2", Icon(app, "Slots/Unit0"));
        Assert.Contains("image=Light1", Icon(app, "UnitView/Grid/Slot"));
        Assert.Contains("<Unit>Light2</Unit>", app.File("VSFleetInUse.xml"));
    }

    [Fact]
    public void DragRulesEmptySlotTakesRefusalsKeepTheFleetAndKindsMustMatch()
    {
        // Unit0 is empty in this save, so the first drag fills it with Light1 instead of swapping,
        // and Light2 becomes the first list item.
        App app = Fleet(0, "VSFleetInUse", "<VSFleetInUse><Unit></Unit><Unit>Middle1</Unit><Unit>Missile1</Unit><Unit>Heavy1</Unit><Unit>Heavy2</Unit><Turret>Turret</Turret><Skill>BaseShootGuard</Skill></VSFleetInUse>");
        Assert.Contains("image=None", Icon(app, "Slots/Unit0"));
        app.Do("click " + P + "Types/Unit", "drag " + P + "UnitView/Grid/Slot" + I + " " + P + "Slots/Unit0");
        Assert.Contains("image=Light1", Icon(app, "Slots/Unit0"));
        Assert.Contains("image=Light2", Icon(app, "UnitView/Grid/Slot"));

        // Each pair is a slot and the refusal shown when its item is dragged back to the list. The
        // fleet keeps these items.
        string[,] refusals = { { "Unit1", "The fleet needs this slot filled." }, { "Turret", "The base needs a turret." }, { "Skill", "The base needs a skill." } };
        for (int i = 0; i < 3; i++)
        {
            string said = app.Do("drag " + P + "Slots/" + refusals[i, 0] + I + " " + P + "UnitView/Drop", "show PopupTextWindow");
            Assert.Contains(refusals[i, 1], said);
        }
        // A turret dropped on a unit slot is refused by kind: Unit1 keeps Middle1 both on screen
        // and in the file.
        app.Do("click " + P + "Types/Turret", "drag " + P + "ItemView/Grid/Slot" + I + " " + P + "Slots/Unit1");
        Assert.Contains("image=Middle1", Icon(app, "Slots/Unit1"));
        Assert.Contains("<Unit>Middle1</Unit>", app.File("VSFleetInUse.xml"));
    }

    [Fact]
    public void F5TheListTakesBackOnlyACustomUnitInUse()
    {
        App app = Fleet(0, Customs);
        // A regular unit dragged back is refused, so Light1 stays in Unit0 and Light2 stays first
        // in the list.
        app.Do("click " + P + "Types/Unit", "drag " + P + "UnitView/Grid/Slot" + I + " " + P + "UnitView/Drop");
        Assert.Contains("image=Light2", Icon(app, "UnitView/Grid/Slot"));
        Assert.Contains("image=Light1", Icon(app, "Slots/Unit0"));
        // A custom unit in use does go back. Custom0 empties, the unit appears second in the item
        // list, and unit 2 leaves the saved fleet.
        app.Do("click " + P + "Types/CustomUnit", "drag " + P + "Slots/Custom0" + I + " " + P + "ItemView/Drop");
        Assert.Contains("image=None", Icon(app, "Slots/Custom0"));
        Assert.Contains("image=Custom1", Icon(app, "ItemView/Grid/Slot#2"));
        Assert.DoesNotContain("<CustomUnit>2</CustomUnit>", app.File("VSFleetInUse.xml"));
    }

    [Fact]
    public void F6PopupLevelsUpAfterTheBaseAndUnlocksAReadyResearch()
    {
        // 2000 money plus a Middle2 research holding 10 blueprints, which the test later unlocks.
        App app = Fleet(2000, Customs.Append("VSResearch2").Append("<VSResearch><Item name=\"Middle2\" blueprintCount=\"10\" /></VSResearch>").ToArray());
        // Missile1 costs two of the three build point pips.
        string pips = app.Do("click " + P + "Slots/Unit2" + I, "show PopupUnitInfoWindow/BuildPoints", "click PopupUnitInfoWindow/Buttons/GenericOperButton#3");
        Assert.Contains("Point1", pips);
        Assert.DoesNotContain("Point2", pips);
        // Unit0's level-up is refused until the base has been raised.
        app.Do("click " + P + "Slots/Unit0" + I, "click PopupUnitInfoWindow/Buttons/GenericOperButton");
        Assert.Contains("Raise the base first.", app.Line("PopupTextWindow"));
        // GenericOperButton #3 is clicked before moving on, and the base is then raised to level 2
        // from BaseInfo.
        app.Do("click PopupUnitInfoWindow/Buttons/GenericOperButton#3", "click " + P + "Slots/Base", "click " + P + "BaseInfo/Buttons/GenericOperButton");
        Assert.Contains("Level 2", app.Line(P + "BaseInfo/Level"));
        // Light1 now reaches level 2. The base and unit level-ups together take money from 2000 to
        // 1600, and the base level is saved.
        app.Do("click " + P + "Slots/Unit0" + I, "click PopupUnitInfoWindow/Buttons/GenericOperButton");
        Assert.Contains("Level 2", app.Line("PopupUnitInfoWindow/Level"));
        Assert.Equal(1600, app.Get("VSWorldData", "account.money"));
        Assert.Contains("level=\"2\"", app.File("VSFleet.xml"));

        // Middle2 in the second list slot is unlocked for 800, leaving 800, and the popup is no
        // longer shown.
        app.Do("click PopupUnitInfoWindow/Buttons/GenericOperButton#3", "click " + P + "Types/Unit", "click " + P + "UnitView/Grid/Slot#2" + I);
        app.Do("click PopupUnitInfoWindow/Buttons/GenericOperButton");
        Assert.Contains("money=\"800\"", app.File("VSAccount.xml"));
        Assert.Contains("image=Middle2", Icon(app, "UnitView/Grid/Slot#2"));
        Assert.DoesNotContain("PopupUnitInfoWindow", app.Do("show"));

        // The custom slot's popup shows Beta, and its button opens the unit editor on that unit.
        app.Do("click " + P + "Slots/Custom0" + I);
        Assert.Contains("Beta", app.Line("PopupCustomUnitInfoWindow/NickName"));
        Assert.Contains("scene VSUnitEditor", app.Do("click PopupCustomUnitInfoWindow/Buttons/GenericOperButton", "wait 1"));
        Assert.Contains("Beta", app.Line("Canvas/Main/UnitInfo/NickName"));
    }

    [Fact]
    public void F7StartSpendsFuelAndOpensTheBattleReturnLeaves()
    {
        App app = Fleet();
        // Start loads the battle and saves fuel="25" in VSInfo.xml. Return on a fresh fleet goes
        // to the world map.
        Assert.Contains("scene VSBattle", app.Do("click " + P + "ButtonPlay/Start", "wait 1"));
        Assert.Contains("fuel=\"25\"", app.File("VSInfo.xml"));
        Assert.Contains("scene VSWorldMap", Fleet().Do("click " + P + "ButtonPlay/Return", "wait 1"));
    }

    [Fact]
    public void F8StartupLoadsTheDefinitionsWithTheirDefaults()
    {
        // App with no save loads the definitions alone. Heavy3's defence type must match Heavy1's,
        // and levelCostFactor is 1 for Light1 while Middle2 sets 1.5.
        App app = new App();
        Assert.Equal(DefenceTypeOf(app, "Heavy3"), DefenceTypeOf(app, "Heavy1"));
        Assert.Equal(1.5f, app.Get(app.Call("VSUnitConfigDefine", "Get", "Middle2"), "levelCostFactor"));
        Assert.Equal(1f, app.Get(app.Call("VSUnitConfigDefine", "Get", "Light1"), "levelCostFactor"));
        // The count checks that 12 research conditions loaded.
        Assert.Equal(12, ((System.Collections.ICollection)app.Get("VSWorldData", "reserach.researchCondition")).Count);
        Assert.Equal(true, app.Call("VSDriverDefine", "Has", "Attack_1"));
    }

    [Fact]
    public void F8StartupReadsDotDecimalsOnACommaDecimalSystem()
    {
        // The culture is switched to one that writes decimals with a comma and restored in
        // finally, so a failing assertion cannot leave later tests on it.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            App app = new App();
            // Data/Define/ModelStyle/Alien.xml scales the alien missile by 1.2.
            object missile = app.Call("DefineModelStyle", "GetModel", System.Enum.ToObject(app.GameType("Style"), 1), "Missile");
            Assert.Equal(1.2f, app.Get(missile, "scale"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// Looks up the unit's definition document, then reads the defence type from that document.
    /// </summary>
    static object DefenceTypeOf(App app, string unit)
    {
        return app.Call("SimpleUnitDefine", "GetDefenceType", app.Call("SimpleUnitDefine", "GetUnitDoc", unit));
    }
}
