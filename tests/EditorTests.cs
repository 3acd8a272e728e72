/*
 * Tests the unit editor scene end to end through App. Editor builds a save from path and XML
 * pairs, and each test opens the scene, drives it with text commands such as click, drag, type and
 * wait, and checks the printed UI lines. Doc and File then read back the XML the editor wrote, so
 * install, swap, rename and level-up checks test what was persisted as well as what was shown. A
 * few tests set or read game fields directly, or call methods by reflection. Others open a second
 * App on the same dataPath to see what a fresh start loads from disk.
 */
using System.Linq;
using Xunit;

public class EditorTests
{
    /// <summary>
    /// Path prefixes for the editor canvas. Grid and Inside end in a bare Slot and SlotFrame, so a
    /// test can add a #n index and then Drag to reach a slot's drag button; warehouse grid buttons
    /// also need (Clone) after Drag.
    /// </summary>
    const string M = "Canvas/Main/", Info = M + "UnitInfo/", Grid = M + "PartWarehouse/Grid/Slot", Inside = M + "PartListInside/SlotFrame", Drag = "/PartGridDragButton";

    /// <summary>
    /// Builds one warehouse file with one PartData per id, all with the given name and quality 1.
    /// Id 300003 is the only level 5 part, which the refusal test uses to go above the frigate's
    /// level. Ids 300002 and 300003 get valueRate 1.2 and 1.1, and every other id gets 1. Every
    /// other id is level 1, which Editor relies on when it replaces level="1" to set the frigate's
    /// level.
    /// </summary>
    static string Parts(string name, params int[] ids)
    {
        return "<PartWarehouse>" + string.Concat(ids.Select(id => "<PartData id=\"" + id + "\" name=\"" + name + "\" level=\"" + (id == 300003 ? 5 : 1) + "\" quality=\"1\" valueRate=\"" + (id == 300002 ? 1.2 : id == 300003 ? 1.1 : 1) + "\" />")) + "</PartWarehouse>";
    }

    /// <summary>The editor on a save with unit 1 (a frigate with a laser, a railgun, a shield and a left
    /// plate: 12 of 16 power) and loose parts: railgun 200002, lasers 300002 and 300003 (level 5), and
    /// 300004, queued for sale.</summary>
    static App Editor(int frigateLevel = 1, int baseLevel = 1, params string[] more)
    {
        // Path and content alternate. Unit 1 fills four slots and leaves SlotWeaponC empty for the
        // drag tests to fill. The PartDelete entry for 300004 is what queues that laser for sale.
        string[] files = {
            "VSAccount", "<Account money=\"5000\" />", "VSFleet", "<VSFleet><Base level=\"" + baseLevel + "\" /></VSFleet>",
            "PartWarehouse/MainFrame", Parts("Frigate", 100001).Replace("level=\"1\"", "level=\"" + frigateLevel + "\""),
            "PartWarehouse/WeaponLight", Parts("Laser", 300001, 300002, 300003, 300004), "PartWarehouse/WeaponHeavy", Parts("Railgun", 200001, 200002),
            "PartWarehouse/ShieldGen", Parts("ShieldGen1", 500001), "PartWarehouse/ArmorLeft", Parts("ArmorPlateLeft", 600001),
            "PartDelete", "<PartDelete><Item id=\"300004\" timeDelete=\"2099-01-01T00:00:00\" /></PartDelete>",
            "Unit/1", "<Unit><Info name=\"Custom1\" /><Data nickName=\"Alpha\" /><Root id=\"100001\"><Slot slot=\"SlotWeaponL\" id=\"300001\" /><Slot slot=\"SlotWeaponR\" id=\"200001\" /><Slot slot=\"SlotShield\" id=\"500001\" /><Slot slot=\"SlotArmorL\" id=\"600001\" /></Root></Unit>" };
        // Extra pairs go after the defaults. Beta and the E4 unit repeat paths listed above, and
        // their assertions hold only when the later content is the one in use.
        return new App(App.Save(files.Concat(more).ToArray()), "VSUnitEditor");
    }

    /// <summary>
    /// Unit 1's saved file, read after a change to check what the editor wrote.
    /// </summary>
    static string Doc(App app) { return app.File("Unit/1.xml"); }

    /// <summary>A second unit, Beta, on frigate 100002 at level 1.</summary>
    static readonly string[] Beta = { "Unit/2", "<Unit><Info name=\"Custom2\" /><Data nickName=\"Beta\" /><Root id=\"100002\" /></Unit>", "PartWarehouse/MainFrame", Parts("Frigate", 100001, 100002) };

    [Fact]
    public void E1_TheEditorOpensOnTheChosenUnitAndStepsThroughUnits()
    {
        // Alpha is the first unit, so Prev starts off. Next moves to Beta, the last unit, which
        // turns Next off.
        App app = Editor(1, 1, Beta);
        Assert.Contains("Alpha", app.Line(Info + "NickName"));
        Assert.Contains("[button off]", app.Line(M + "UnitSelect/ButtonPrev"));
        app.Do("click " + M + "UnitSelect/ButtonNext");
        Assert.Contains("Beta", app.Line(Info + "NickName"));
        Assert.Contains("[button off]", app.Line(M + "UnitSelect/ButtonNext"));

        // A fresh App on the same dataPath starts at the main menu. unitSelect is set before the
        // scene loads, so the editor opens on unit 2 instead of the first unit.
        App chosen = new App(app.dataPath, "VSMainMenu");
        chosen.Set("VSUnitEditorMain", "unitSelect", 2);
        chosen.Do("scene VSUnitEditor");
        Assert.Contains("Beta", chosen.Line(Info + "NickName"));
        // While a part counts as being dragged, Return does not leave for VSFleet. Clearing the
        // field lets the same click go through.
        chosen.Set("VSUnitEditorUIEvent", "partDataDragging", chosen.New("com.ciba.player.PartData"));
        Assert.DoesNotContain("VSFleet", chosen.Do("click " + M + "ButtonReturn", "wait 1"));
        chosen.Set("VSUnitEditorUIEvent", "partDataDragging", null);
        Assert.Contains("VSFleet", chosen.Do("click " + M + "ButtonReturn", "wait 1"));
    }

    [Fact]
    public void E2_ALayerRescalesTheModelShowsItsGridAndRebuildsTheFrames()
    {
        App app = Editor();
        // The transform is read once so its scale can be compared across layer clicks: 2.5 on the
        // weapon layer, 1.75 on the overall layer.
        object model = app.Get(app.All("CustomUnit")[0], "transform");
        app.Do("click " + M + "Layers/Weapon");
        Assert.Equal(2.5f, app.Get(app.Get(model, "localScale"), "x"));
        // 4 of 40 are the loose parts 200002, 300002, 300003 and 300004; the four installed parts
        // do not count.
        Assert.Contains("Warehouse 4/40", app.Line(M + "PartWarehouse/TextCapacity"));
        // Split gives one more piece than there are SlotFrame matches, hence the minus one. The 3
        // frames are the weapon slots the drag tests use.
        Assert.Equal(3, app.Do("show " + M + "PartListInside").Split("SlotFrame").Length - 1);
        app.Do("click " + M + "Layers/Overall");
        Assert.Equal(1.75f, app.Get(app.Get(model, "localScale"), "x"));
        // The overall layer drops the inside frames and lists the left armour plate in the left
        // list instead.
        Assert.DoesNotContain("SlotFrame", app.Do("show " + M + "PartListInside"));
        Assert.Contains("ArmorPlateLeft", app.Do("show " + M + "PartListLeft"));
    }

    [Fact]
    public void E3_DraggingInstallsSwapsReplacesAndUninstallsAndSaves()
    {
        App app = Editor();
        // Drags that no slot takes leave the type icon on the empty slot only.
        app.Do("click " + M + "Layers/Weapon", "drag " + Inside + "#2" + Drag + " " + Inside + "#3");
        Assert.Contains("image=WeaponLight", app.Line(Inside + "#3/Type"));
        // Grid #2 holds laser 300002, as the install below shows. Dropped on the warehouse it goes
        // nowhere, and the occupied first frame shows no type image.
        app.Do("drag " + Grid + "#2" + Drag + "(Clone) " + M + "PartWarehouse");
        Assert.DoesNotContain("image", app.Line(Inside + "/Type"));
        // Installing 300002 in the empty centre slot raises power from 12 to 15 of 16, so this
        // laser draws 3.
        app.Do("drag " + Grid + "#2" + Drag + "(Clone) " + Inside + "#3");
        Assert.Contains("slot=\"SlotWeaponC\" id=\"300002\"", Doc(app));
        Assert.Contains("15</color>/16", app.Line(M + "UnitInfoInLayer/Power/Value"));
        // Dropping an installed part on another installed slot swaps them: L and C trade 300001
        // and 300002.
        app.Do("drag " + Inside + Drag + " " + Inside + "#3");
        Assert.Contains("slot=\"SlotWeaponL\" id=\"300002\"", Doc(app));
        Assert.Contains("slot=\"SlotWeaponC\" id=\"300001\"", Doc(app));
        // Dragging C back to the warehouse saves that slot with id 0 and brings power back to 12.
        app.Do("drag " + Inside + "#3" + Drag + " " + M + "PartWarehouse");
        Assert.Contains("slot=\"SlotWeaponC\" id=\"0\"", Doc(app));
        Assert.Contains("12</color>/16", app.Line(M + "UnitInfoInLayer/Power/Value"));
        // A grid part dropped on the occupied left slot replaces its part. The warehouse count
        // stays at 4 because 300001 leaves the warehouse as 300002 goes back into it.
        app.Do("drag " + Grid + "#3" + Drag + "(Clone) " + Inside);
        Assert.Contains("slot=\"SlotWeaponL\" id=\"300001\"", Doc(app));
        Assert.Contains("Warehouse 4/40", app.Line(M + "PartWarehouse/TextCapacity"));

        // A grid button shown with no part (here the queued 300004's) drags and drops nothing and hides its
        // delete mask; shown a part again, it shows that part's quality.
        object button = app.Get(app.All("VSUnitEditorPartWarehouseSlot")[3], "partGridButton");
        // GetMethod with the PartData parameter type picks the Show overload explicitly, since a
        // bare null cannot choose one. object[] { null } passes a single null argument.
        app.GameType("PartGridDragButton").GetMethod("Show", new[] { app.GameType("com.ciba.player.PartData") }).Invoke(button, new object[] { null });
        string shown = app.Do("wait 0.1", "drag " + Grid + "#4" + Drag + "(Clone) " + Inside + "#3", "show " + Grid + "#4");
        // rror matches both Error and error in the printed output.
        Assert.DoesNotContain("rror", shown);
        Assert.DoesNotContain("DeleteMask", shown);
        // Showing part 300002 again must bring back its quality colour on the same button.
        app.Call(button, "Show", app.Call(app.Get("VSWorldData", "partWarehouse"), "Get", 300002));
        Assert.Contains("Quality image=none color=#4CFF4CFF", app.Do("show " + Grid + "#4"));
    }

    [Fact]
    public void InstallIsRefusedOverPowerOverLevelQueuedForSaleOrForTheMainFrame()
    {
        App app = Editor();
        app.Do("click " + M + "Layers/Weapon");
        // The first grid button holds railgun 200002, which would take the unit past 16 power.
        Assert.Contains("Not enough power.", app.Do("drag " + Grid + Drag + "(Clone) " + Inside + "#2", "show PopupTextWindow"));
        // Laser 300003 is level 5, while the frigate is level 1.
        Assert.Contains("Above the main frame's level.", app.Do("drag " + Grid + "#3" + Drag + "(Clone) " + Inside + "#3", "show PopupTextWindow"));
        Assert.Contains("queued for sale", app.Do("drag " + Grid + "#4" + Drag + "(Clone) " + Inside + "#3", "show PopupTextWindow"));
        // A frame on the defence layer is dragged out. The saved unit must still begin with the
        // same root and first two slots, so nothing was removed.
        app.Do("click " + M + "Layers/Defence", "drag " + Inside + "#5" + Drag + " " + M + "PartWarehouse");
        Assert.Contains("<Root id=\"100001\"><Slot slot=\"SlotWeaponL\" id=\"300001\" /><Slot slot=\"SlotWeaponR\" id=\"200001\" />", Doc(app));
    }

    [Fact]
    public void E4_TheStatsPanelSumsTheParts()
    {
        App app = Editor();
        // Each entry is a panel name and the text expected in its Value line, split at the single
        // space. Power's value keeps the closing colour tag as the panel prints it.
        string[] expected = { "HP \"850\"", "MoveSpeed \"60\"", "ShieldHP \"300\"", "Attack \"62\"", "Power 12</color>/16", "ArmorLeft \"10\"", "ArmorRight \"0\"" };
        foreach (string e in expected)
            Assert.Contains(e.Split(' ')[1], app.Line(Info + e.Split(' ')[0] + "/Value"));
        // Two lasers of one model keep their own traits: (15+5)·2 + (15+2)·2.
        string laser = "<PartData id=\"30000{0}\" name=\"Laser\" level=\"1\" quality=\"1\" valueRate=\"1\"><Characteristic type=\"WeaponAttackAdd\" base=\"{1}\" /></PartData>";
        // Overrides unit 1 and the light weapon file so that both weapon slots hold lasers that
        // differ only in their WeaponAttackAdd base.
        App two = Editor(1, 1, "PartWarehouse/WeaponLight", "<PartWarehouse>" + string.Format(laser, 1, 5) + string.Format(laser, 2, 2) + "</PartWarehouse>",
            "Unit/1", "<Unit><Info name=\"Custom1\" /><Root id=\"100001\"><Slot slot=\"SlotWeaponL\" id=\"300001\" /><Slot slot=\"SlotWeaponR\" id=\"300002\" /></Root></Unit>");
        Assert.Contains("\"74\"", two.Line(Info + "Attack/Value"));
    }

    [Fact]
    public void E5_TheMainFrameLevelsUpForMoneyUpToTheBaseAndThirty()
    {
        // Base level 2 lets the level 1 frigate rise once. Alpha's HP goes from 850 to 930. Both
        // level-ups here cost 200: 5000 to 4800, then 4800 to 4600 for Beta.
        App app = Editor(1, 2, Beta);
        app.Do("click " + Info + "ButtonLevelUp");
        Assert.Contains("\"930\"", app.Line(Info + "HP/Value"));
        Assert.Contains("level=\"2\"", app.File("PartWarehouse/MainFrame.xml"));
        Assert.Contains("money=\"4800\"", app.File("VSAccount.xml"));
        // The frigate is now at the base's level, so a second level-up is refused.
        Assert.Contains("Level the base up first.", app.Do("click " + Info + "ButtonLevelUp", "show PopupTextWindow"));
        app.Do("click " + M + "UnitSelect/ButtonNext", "click " + Info + "ButtonLevelUp");
        Assert.Contains("money=\"4600\"", app.File("VSAccount.xml"));
        // Even with the base at 40, a level 30 frame cannot rise further.
        Assert.Contains("Level 30 is the highest.", Editor(30, 40).Do("click " + Info + "ButtonLevelUp", "show PopupTextWindow"));
        App part = Editor();
        // Clicking an installed part opens its info popup with the operation button turned off.
        part.Do("click " + M + "Layers/Weapon", "click " + Inside + Drag);
        Assert.Contains("[button off]", part.Line("Canvas/PartInfoPopupWindow/PartInfo/Buttons/OperButton"));
    }

    [Fact]
    public void E6_ARenameDropsQuotesAndBracketsAndIsSaved()
    {
        App app = Editor();
        // The typed name loses the angle brackets, the quotes and the apostrophe but keeps the
        // space. So <Ray> "One's" becomes Ray Ones, both on screen and in the save.
        app.Do("click " + Info + "ButtonRename", "type " + Info + "InputName <Ray> \"One's\"");
        Assert.Contains("\"Ray Ones\"", app.Line(Info + "NickName"));
        Assert.Contains("nickName=\"Ray Ones\"", Doc(app));
    }

    [Fact]
    public void E7_RangesShowOnTheOverallLayerForThreeSecondsOrOnToggle()
    {
        const string Line = M + "PartListLeft/SlotFrame/Line", Range = "show UnitModels/Custom1/RootSlot/Frigate/SlotWeaponL/Range";
        App app = Editor();
        // Ranges show half a second after the layer switch and are gone three seconds later. The
        // Range button shows them again.
        app.Do("click " + M + "Layers/Overall", "wait 0.5");
        Assert.Contains("line=", app.Line(Line));
        Assert.Contains("mesh", app.Do(Range));
        app.Do("wait 3");
        Assert.DoesNotContain("line=", app.Line(Line));
        Assert.DoesNotContain("mesh", app.Do(Range));
        app.Do("click " + M + "ButtonRange");
        Assert.Contains("line=", app.Line(Line));
    }

    [Fact]
    public void E8_ATemplatePurchaseSavesTheUnitWithItsPartsInstalled()
    {
        // Starts from the main menu with 300 bill, buys the gift custom unit and confirms.
        App app = App.Menu("VSAccount", "<Account bill=\"300\" />");
        app.Do("click Canvas/Shop/Tabs/Gift", "click Canvas/Shop/PanelGift/CustomUnit/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        // Newlines and double spaces are stripped so the nick name and the root can be matched as
        // one run of text.
        Assert.Contains("<Data nickName=\"Frigate Alpha\" /><Root id=\"100001\">", Doc(app).Replace("\n", "").Replace("  ", ""));
        Assert.Contains("slot=\"SlotWeaponR\" id=\"200001\"", Doc(app));

        // A fresh App on the same data shows what was saved: no loose parts, and part 300001
        // marked as installed on unit 1.
        App again = new App(app.dataPath, "VSMainMenu");
        Assert.Equal(0, again.Get("VSWorldData", "partWarehouse.count"));
        Assert.Equal(1, again.Get(again.Call(again.Get("VSWorldData", "partWarehouse"), "Get", 300001), "installOn"));
        Assert.Contains("scene VSUnitEditor", again.Do("click PartWorkshopMsgBox/Tabs/Warehouse", "click PartWorkshopMsgBox/PartWarehouseMsgBox/View/ButtonUnitEditor", "wait 1"));
        Assert.Contains("Frigate Alpha", again.Line(Info + "NickName"));
    }
}
