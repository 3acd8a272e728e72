/*
 * Tests of the part workshop build a save from XML strings through App.Menu or App.Save, given
 * file-name and content pairs. They click through the workshop, warehouse and popups by path, then
 * check the part and account XML files or start a fresh App on the same data path. Lasers,
 * Fragments and Design write the inputs, and Count reads results from the files. Past moves a
 * stored time into the past, so a reloaded App treats queued sales or productions as due.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PartTests
{
    /// <summary>
    /// W prefixes every workshop path, and Make and View build on it. Pop is the canvas popup, so a
    /// renamed node only needs these constants changed.
    /// </summary>
    const string W = "PartWorkshopMsgBox/", Make = W + "PageMake/WeaponLight/", View = W + "PartWarehouseMsgBox/View/", Pop = "Canvas/PartInfoPopupWindow/PartInfo/";
    /// <summary>
    /// Rich gives 5000 money, 100 bill and 100 product points, which is enough for any single craft
    /// or production in these tests.
    /// </summary>
    const string Rich = "<Account money=\"5000\" bill=\"100\" productPoint=\"100\" />", Button = "/PartGridButton(Clone)";

    /// <summary>Lasers 300001, 300002...; each "quality valueRate [level]".</summary>
    static string Lasers(params string[] parts)
    {
        // Each space-separated entry becomes one PartData with a running id. Lasers("1 1.2", "2 1
        // 30") gives 300001 at quality 1, rate 1.2 and level 1, and 300002 at quality 2, rate 1
        // and level 30.
        return "<PartWarehouse>" + string.Concat(parts.Select(p => p.Split(' ')).Select((p, i) => "<PartData id=\"" + (300001 + i) + "\" name=\"Laser\" level=\"" + (p.Length > 2 ? p[2] : "1") + "\" quality=\"" + p[0] + "\" valueRate=\"" + p[1] + "\" />")) + "</PartWarehouse>";
    }

    static void Past(App app, string file, string attr)
    {
        string path = Path.Combine(app.dataPath, file);
        // Replaces every value of the named attribute in the file, not only the first, so all
        // entries fall due together.
        File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), attr + "=\"[^\"]+\"", attr + "=\"2020-01-01T00:00:00\""));
    }

    static string Fragments(int count) { return "<PartFragment><Item fragmentType=\"WeaponLight\" count=\"" + count + "\" /></PartFragment>"; }

    /// <summary>
    /// Counts by splitting the file text: a file with two PartData elements splits into three
    /// pieces, which gives 2.
    /// </summary>
    static int Count(string file) { return file.Split("<PartData").Length - 1; }

    [Fact]
    public void P1_PartsKeepTheirIdsAndFilesThroughSaleAndReload()
    {
        App app = App.Menu("VSAccount", Rich, "PartFragment", Fragments(30));
        // Two crafts from 30 fragments, so the second laser takes id 300002.
        app.Do("click " + Make + "ButtonCreate", "wait 1", "click " + Make + "ButtonCreate", "wait 1");
        Assert.Contains("id=\"300002\"", app.File("PartWarehouse/WeaponLight.xml"));
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponHeavy", "click " + View + "Grid/Frame" + Button, "click " + Pop + "Buttons/OperButton");

        App again = new App(app.dataPath, "VSMainMenu");
        again.Do("click " + Make + "ButtonCreate", "wait 1");
        // Three lasers made and one sold leaves two. The new laser takes 300003 rather than
        // reusing the sold part's id.
        Assert.Equal(2, Count(again.File("PartWarehouse/WeaponLight.xml")));
        Assert.Contains("id=\"300003\"", again.File("PartWarehouse/WeaponLight.xml"));
    }

    [Fact]
    public void IdsAreSubTimesHundredThousandOneFileASubMainFramesIncluded()
    {
        App app = App.Menu();
        object store = app.Get("VSWorldData", "partWarehouse");
        foreach (string name in new[] { "Frigate", "ShieldGen1", "PowerCell" })
            app.Call(store, "AddPart", app.Call("PartRandom", "CreatePartQ0", name), true);
        app.Call(store, "AddPart", app.Call("PartDesign", "CreatePartData", "RailgunMk2"), true);
        // Each id is the part type's number times 100000 plus a running count that starts at 1 in
        // its own file. MainFrame is 1, WeaponHeavy 2, ShieldGen 5 and ModuleNormal 9.
        Assert.Contains("id=\"100001\"", app.File("PartWarehouse/MainFrame.xml"));
        Assert.Contains("id=\"500001\"", app.File("PartWarehouse/ShieldGen.xml"));
        Assert.Contains("id=\"900001\"", app.File("PartWarehouse/ModuleNormal.xml"));
        Assert.Contains("id=\"200001\"", app.File("PartWarehouse/WeaponHeavy.xml"));
        Assert.Equal("Frigate", app.Get(app.Call(store, "Get", 100001), "name"));
        Assert.Equal(3, app.Get(store, "count"));
    }

    [Fact]
    public void P2_PartsOverCapacityQueueLowestFirstAndSellAnHourLater()
    {
        // Capacity 1 against four lasers at qualities 1, 1, 4 and 0.
        App app = App.Menu("PartWarehouseInfo", "<PartWarhouseInfo><Capacity>1</Capacity></PartWarhouseInfo>", "PartWarehouse/WeaponLight", Lasers("1 1.2", "1 0.8", "4 1", "0 1"));
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame#4" + Button, "click " + Pop + "Buttons/OperButton");
        // Selling one leaves three for a capacity of one, so two must queue. They are both
        // quality-1 lasers, 300002 at rate 0.8 and 300001 at rate 1.2, while the quality-4 laser
        // stays.
        string queue = app.File("PartDelete.xml");
        Assert.Contains("300002", queue);
        Assert.Contains("300001", queue);
        Assert.DoesNotContain("300003", queue);
        Assert.Contains("DeleteMask", app.Do("show " + View + "Grid/Frame#2"));
        app.Do("click " + View + "Grid/Frame#2" + Button);
        // A freshly queued part shows just under an hour left, matched as 59:5x.
        Assert.Matches("\"59:5. left\"", app.Line(Pop + "Show/TextRemark"));

        // Backdating the deletion time lets the next App finish the queued sales when it starts.
        Past(app, "PartDelete.xml", "timeDelete");
        App later = new App(app.dataPath, "VSMainMenu");
        later.Do("wait 1");
        Assert.Equal(1, Count(later.File("PartWarehouse/WeaponLight.xml")));
        // The expected balance is written as three terms, 100 + 240 + 160 = 500.
        Assert.Contains("money=\"" + (100 + 240 + 160) + "\"", later.File("VSAccount.xml"));

        // Parts a template installs leave the queue, which keeps one of the two loose lasers.
        App unit = App.Menu("VSAccount", "<Account bill=\"300\" />", "PartWarehouseInfo", "<PartWarhouseInfo><Capacity>1</Capacity></PartWarhouseInfo>", "PartWarehouse/WeaponLight", Lasers("1 1", "2 1"));
        unit.Do("click Canvas/Shop/Tabs/Gift", "click Canvas/Shop/PanelGift/CustomUnit/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        // Exactly one queue item remains, and it may be either laser, so the pattern accepts
        // 300001 or 300002.
        Assert.Single(Regex.Matches(unit.File("PartDelete.xml"), "<Item"));
        Assert.Matches("<Item id=\"30000[12]\"", unit.File("PartDelete.xml"));

        // Queued without network time, a part leaves the queue once the rest fit.
        App offline = App.Menu("PartWarehouseInfo", "<PartWarhouseInfo><Capacity>1</Capacity></PartWarhouseInfo>", "PartWarehouse/WeaponLight", Lasers("0 1", "1 1", "2 1"));
        offline.Set("CibaNetworkTime", "isStateOK", false);
        offline.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame" + Button, "click " + Pop + "Buttons/OperButton");
        Assert.Contains("300001", offline.File("PartDelete.xml"));
        // A second sale leaves one part for a capacity of one, so 300001 no longer has to wait.
        offline.Do("click " + View + "Grid/Frame" + Button, "click " + Pop + "Buttons/OperButton");
        Assert.DoesNotContain("300001", offline.File("PartDelete.xml"));
    }

    [Fact]
    public void P3_FragmentsAreCountedPaidAndKept()
    {
        App app = App.Menu("VSAccount", Rich, "PartFragment", Fragments(25));
        // A craft needs 10 of the 25 fragments held, and after one craft the reloaded page shows
        // 10/15.
        Assert.Contains("10/25", app.Line(Make + "TextFragment"));
        app.Do("click " + Make + "ButtonCreate", "wait 1");
        Assert.Contains("10/15", new App(app.dataPath, "VSMainMenu").Line(Make + "TextFragment"));
    }

    [Fact]
    public void P4_CraftingChargesAllThreeCostsShowsThePartAndRefusesAShortfall()
    {
        // This is exactly one craft's worth: the drop to 500 money, 20 points and 0 fragments
        // shows a cost of 1000, 20 and 10.
        App app = App.Menu("VSAccount", "<Account money=\"1500\" productPoint=\"40\" />", "PartFragment", Fragments(10));
        app.Do("click " + Make + "ButtonCreate");
        Assert.Contains("Bar3", app.Do("show " + Make + "Progress"));
        app.Do("wait 1");
        Assert.Contains("Laser", app.Line(Pop + "Show/TextName"));
        Assert.Contains("money=\"500\" bill=\"0\" productPoint=\"20\"", app.File("VSAccount.xml"));
        Assert.Contains("count=\"0\"", app.File("PartFragment.xml"));
        // The 500 money left is below the 1000 a craft costs, so the money shows red and the
        // button turns off.
        Assert.Contains("FF0000", app.Line(Make + "TextMoney"));
        Assert.Contains("[button off]", app.Line(Make + "ButtonCreate"));

        App poor = App.Menu("VSAccount", "<Account money=\"5000\" productPoint=\"5\" />", "PartFragment", Fragments(10));
        // 5 points is below the 20 needed, so the click that follows must leave all 10 fragments
        // in place.
        Assert.Contains("FF0000", poor.Line(Make + "TextProductPoint"));
        poor.Do("click " + Make + "ButtonCreate", "wait 1");
        Assert.Contains("count=\"10\"", poor.File("PartFragment.xml"));
    }

    [Fact]
    public void P5_RandomPartsSpendTheQualityBudgetWithinTheirConditions()
    {
        App app = App.Menu();
        // Quality 0 gives a value rate of exactly 1.
        Assert.Equal(1f, app.Get(app.Call("PartRandom", "CreatePart", "Laser", 0), "valueRate"));
        for (int i = 0; i < 40; i++)
        {
            // Even i gives Laser at quality 1 or 3, and odd i gives Railgun at quality 2 or 4, so
            // there are ten parts of each pairing.
            int q = 1 + i % 4;
            object part = app.Call("PartRandom", "CreatePart", i % 2 == 0 ? "Laser" : "Railgun", q);
            Assert.InRange((float)app.Get(part, "valueRate"), 0.75f, 1.25f);
            // Joins the trait types and appends the skill count, so a part with no skills ends in
            // 0.
            string got = string.Join(",", ((System.Collections.IEnumerable)app.Get(part, "charList")).Cast<object>().Select(c => app.Get(c, "type")))
                + ((System.Collections.IList)app.Get(part, "skillList")).Count;
            if (q < 2) Assert.DoesNotContain("WeaponCritProbAdd", got);
            if (q < 3) Assert.EndsWith("0", got);
        }
    }

    /// <summary>
    /// A design not yet started, with a long-past start time. It produces in 30 minutes for 50
    /// points and 2000 money, or sells outright for 80 bill. {0} takes the part name.
    /// </summary>
    const string Design = "<PartProductItem state=\"NoStart\" startTime=\"2020-01-01T00:00:00\"><Design><ProductCost min=\"30\" productPointCost=\"50\" moneyCost=\"2000\" /><BillPurchaseCost billCost=\"80\" /><PartData name=\"{0}\" quality=\"3\" valueRate=\"1\" /></Design></PartProductItem>";

    [Fact]
    public void P6_DesignsAreProducedByNetworkTimeBoughtWithBillOrSold()
    {
        const string P = W + "PageProduct/", B = "PopupPartProductInfoWindow/Buttons/OperButton";
        App app = App.Menu("VSAccount", Rich, "PartProduct", "<PartProduct>" + string.Format(Design, "Railgun") + string.Format(Design, "PowerCell") + string.Format(Design, "Laser") + "</PartProduct>");
        // Starts producing the Railgun design with the popup's second button.
        app.Do("click " + W + "Tabs/Product", "click " + P + "Grid/Product", "click " + B + "#2");
        Assert.Contains("Progressing", app.Line(P + "Grid/Product/State"));
        app.Do("click " + P + "Grid/Product");
        // Accepts 30:00, or 29:5x in case a second has passed.
        Assert.Matches("(30:00|29:5.) left", app.Line("PopupPartProductInfoWindow/State/TextState"));
        // Buys the PowerCell design with bill through the third button, which puts it straight
        // into the warehouse.
        app.Do("click PopupPartProductInfoWindow/Background", "click " + P + "Grid/Product#2", "click " + B + "#3");
        Assert.Contains("PowerCell", app.File("PartWarehouse/ModuleNormal.xml"));
        Assert.Contains("nothing at PopupTextWindow", app.Do("click " + P + "Grid/Product#2", "click " + B + "#3", "show PopupTextWindow"));
        app.Do("click " + B);
        Assert.Contains("Production 1/40", app.Line(P + "TextCapacity"));
        // Money is 5000 − 2000 for production + 200 from the sale = 3200. Bill is 100 − 80 = 20,
        // and points are 100 − 50 = 50.
        Assert.Contains("money=\"3200\" bill=\"20\" productPoint=\"50\"", app.File("VSAccount.xml"));

        // Backdating startTime makes the next App complete the 30-minute Railgun production.
        Past(app, "PartProduct.xml", "startTime");
        new App(app.dataPath, "VSMainMenu").Do("wait 1");
        Assert.Contains("Railgun", app.File("PartWarehouse/WeaponHeavy.xml"));

        // A design without a bill price, or without a production cost, turns that button off.
        App bare = App.Menu("VSAccount", Rich, "PartProduct", "<PartProduct>" + string.Format(Design, "Railgun").Replace("<BillPurchaseCost billCost=\"80\" />", "")
            + string.Format(Design, "Laser").Replace("<ProductCost min=\"30\" productPointCost=\"50\" moneyCost=\"2000\" />", "") + "</PartProduct>");
        Assert.DoesNotContain("error", bare.Do("click " + W + "Tabs/Product", "click " + P + "Grid/Product"));
        // The Railgun entry has no bill price, so its third button is off.
        Assert.Contains("[button off]", bare.Line(B + "#3"));
        Assert.DoesNotContain("error", bare.Do("click PopupPartProductInfoWindow/Background", "click " + P + "Grid/Product#2"));
        // The Laser entry has no production cost, so its second button is off while buying with
        // bill stays on.
        Assert.Contains("[button off]", bare.Line(B + "#2"));
        Assert.Contains("[button]", bare.Line(B + "#3"));

        // Offline, a completed entry stays shown as completed.
        bare.Set("CibaNetworkTime", "isStateOK", false);
        // Marks the first production entry Complete by parsing the game's enum through GameType.
        bare.Set(((System.Collections.IList)bare.Get("VSWorldData", "partProduct"))[0], "state", System.Enum.Parse(bare.GameType("PartProductState"), "Complete"));
        bare.Do("click PopupPartProductInfoWindow/Background", "click " + P + "Grid/Product", "wait 0.1");
        Assert.DoesNotContain("fill=", bare.Line("PopupPartProductInfoWindow/State/Progress"));
        Assert.Contains("\"Done\"", bare.Line("PopupPartProductInfoWindow/State/TextState"));
    }

    [Fact]
    public void P7_ThePopupSellsForMoneyAndLevelsUpToThirty()
    {
        App app = new App(App.Save("PlayerPrefs.txt", "VSGameSetting_played=1", "VSAccount", Rich, "PartWarehouse/WeaponLight", Lasers("1 1", "2 1 30")));
        app.Do("wait 1", "click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame#2" + Button);
        // Level-up costs 200, which is counted again in the final balance.
        Assert.Contains("Level up for 200 Money", app.Line(Pop + "Show/TextLevelUpCost"));
        app.Do("click " + Pop + "Buttons/OperButton#2");
        Assert.Contains("Level 2", app.Line(Pop + "Show/TextLevel"));
        // A quit closes the page as the engine does, so its save on disable keeps the level.
        app.Do("quit");
        Assert.Contains("level=\"2\"", app.File("PartWarehouse/WeaponLight.xml"));
        app = new App(app.dataPath);
        app.Do("wait 1", "click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame" + Button);
        Assert.Contains("[button off]", app.Line(Pop + "Buttons/OperButton#2"));
        Assert.Contains("Level 30 is the highest.", app.Do("click " + Pop + "Buttons/OperButton#2", "show PopupTextWindow"));
        app.Do("click " + Pop + "Buttons/OperButton", "click " + W + "Tabs/Make");
        // Money is 5000 − 200 for the level-up, plus the sale of the level-30 quality-2 laser at
        // 300 + 50 × 29 × 3 = 4650, giving 9450.
        Assert.Contains("money=\"" + (5000 - 200 + 300 + 50 * 29 * 3) + "\"", app.File("VSAccount.xml"));
        Assert.Contains("level=\"2\"", app.File("PartWarehouse/WeaponLight.xml"));
        Assert.DoesNotContain("300002", app.File("PartWarehouse/WeaponLight.xml"));

        // After a warehouse change (as an auto-sale makes) the popup keeps what it shows though the
        // warehouse does not hold it (here a copy), and an emptied panel stays quiet.
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame" + Button);
        object panel = app.Get("PartInfoPopupWindow", "inst.panelPartInfo"), none = System.Array.CreateInstance(app.GameType("PartInfoOperButtonInfo"), 0);
        app.Set("VSWorldData", "partWarehouse.refreshFrame", 1);
        // Shows a clone of the panel's own part, which the warehouse does not hold, with an empty
        // button array.
        app.Call(panel, "Show", app.Call(app.Get(panel, "partData"), "Clone"), null, none);
        Assert.Contains("Level 2", app.Do("wait 0.1", "show " + Pop + "Show/TextLevel"));
        app.Call(panel, "ShowEmpty", none);
        // Matching "rror" catches both "Error" and "error".
        Assert.DoesNotContain("rror", app.Do("wait 0.1"));
    }

    [Fact]
    public void P8_TheBrowserPagesFiltersCountsAgainstCapacityAndSavesOnClose()
    {
        App app = App.Menu("PartWarehouseInfo", "<PartWarhouseInfo><Capacity>9</Capacity></PartWarhouseInfo>", "PartWarehouse/WeaponLight", Lasers(Enumerable.Repeat("1 1", 11).ToArray()),
            "PartWarehouse/ShieldGen", "<PartWarehouse><PartData id=\"500001\" name=\"ShieldGen1\" /></PartWarehouse>");
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/ShieldGen");
        // 11 lasers plus one shield generator make 12 against a capacity of 9, shown in red.
        Assert.Contains("\"Warehouse <color=#FF0000FF>12</color>/9\"", app.Line(View + "TextCapacity"));
        Assert.DoesNotContain("Laser", app.Do("show " + View + "Grid"));
        app.Do("click " + View + "TypeFilter/ShieldGen", "click " + View + "ButtonNext");
        Assert.Contains("2/2", app.Line(View + "TextPage"));
        // The MainFrame file appears only once the page closes on a tab switch.
        Assert.False(File.Exists(Path.Combine(app.dataPath, "PartWarehouse/MainFrame.xml")));
        app.Do("click " + W + "Tabs/Make");
        Assert.True(File.Exists(Path.Combine(app.dataPath, "PartWarehouse/MainFrame.xml")));
    }

    [Fact]
    public void P9_WorkshopTabsSwitchPages()
    {
        App app = App.Menu();
        string shown = app.Do("click " + W + "Tabs/Product", "show " + W);
        Assert.Contains("PageProduct", shown);
        Assert.DoesNotContain("PageMake", shown);
        // The active tab's own button is turned off.
        Assert.Contains("[button off]", app.Line(W + "Tabs/Product"));
    }
}
