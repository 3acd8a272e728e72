using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PartTests
{
    const string W = "PartWorkshopMsgBox/", Make = W + "PageMake/", View = W + "PartWarehouseMsgBox/View/", Pop = "Canvas/PartInfoPopupWindow/PartInfo/";
    const string Rich = "<Account money=\"5000\" bill=\"100\" productPoint=\"100\" />";

    /// <summary>Opens the menu on a save holding the given files (path without .xml, content).</summary>
    internal static App Menu(params string[] files)
    {
        string dir = App.NewFolder();
        for (int i = 0; i < files.Length; i += 2)
        {
            string path = Path.Combine(dir, files[i] + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, files[i + 1]);
        }
        return new App(dir, "VSMainMenu");
    }

    /// <summary>Lasers 300001, 300002...; each given as "quality valueRate [level]".</summary>
    public static string Lasers(params string[] parts)
    {
        return "<PartWarehouse>" + string.Concat(parts.Select((p, i) => p.Split(' ')).Select((p, i) => "<PartData id=\"" + (300001 + i) + "\" name=\"Laser\" level=\"" + (p.Length > 2 ? p[2] : "1") + "\" quality=\"" + p[0] + "\" valueRate=\"" + p[1] + "\" />")) + "</PartWarehouse>";
    }

    static void Past(App app, string file, string attr)
    {
        string path = Path.Combine(app.dataPath, file);
        File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), attr + "=\"[^\"]+\"", attr + "=\"2020-01-01T00:00:00\""));
    }

    static string Fragments(int count) { return "<PartFragment><Item fragmentType=\"WeaponLight\" count=\"" + count + "\" /></PartFragment>"; }

    [Fact]
    public void P1_PartsKeepTheirIdsAndFilesThroughSaleAndReload()
    {
        App app = Menu("VSAccount", Rich, "PartFragment", Fragments(30));
        app.Do("click " + Make + "WeaponLight/ButtonCreate", "wait 1", "click " + Make + "WeaponLight/ButtonCreate", "wait 1");
        Assert.Contains("id=\"300002\"", app.File("PartWarehouse/WeaponLight.xml"));
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponHeavy", "click " + View + "Grid/Frame/PartGridButton(Clone)", "click " + Pop + "Buttons/OperButton");
        Assert.Contains("Warehouse 1/40", app.Line(View + "TextCapacity"));

        App again = new App(app.dataPath, "VSMainMenu");
        again.Do("click " + Make + "WeaponLight/ButtonCreate", "wait 1");
        string lasers = again.File("PartWarehouse/WeaponLight.xml");
        Assert.Equal(2, lasers.Split("<PartData").Length - 1);
        Assert.Contains("id=\"300003\"", lasers);
    }

    [Fact]
    public void WarehouseIdsAreSubTimesHundredThousandWithOneFilePerSub()
    {
        App app = Menu();
        foreach (string name in new[] { "Frigate", "ShieldGen1", "PowerCell" })
            app.Call(app.Get("VSWorldData.partWarehouse"), "AddPart", app.Call("PartRandom", "CreatePartQ0", name), true);
        object design = app.Call("PartDesign", "CreatePartData", "RailgunMk2");
        app.Call(app.Get("VSWorldData.partWarehouse"), "AddPart", design, true);
        Assert.Contains("id=\"100001\"", app.File("PartWarehouse/MainFrame.xml"));
        Assert.Contains("id=\"500001\"", app.File("PartWarehouse/ShieldGen.xml"));
        Assert.Contains("id=\"900001\"", app.File("PartWarehouse/ModuleNormal.xml"));
        Assert.Contains("id=\"200001\"", app.File("PartWarehouse/WeaponHeavy.xml"));
        Assert.Equal("Frigate", app.Get(app.Call(app.Get("VSWorldData.partWarehouse"), "Get", 100001), "name"));
        Assert.Equal(3, app.Get("VSWorldData.partWarehouse.count"));
    }

    [Fact]
    public void P2_PartsOverCapacityQueueLowestFirstAndSellAnHourLater()
    {
        App app = Menu("PartWarehouseInfo", "<PartWarhouseInfo><Capacity>1</Capacity></PartWarhouseInfo>",
            "PartWarehouse/WeaponLight", Lasers("1 1.2", "1 0.8", "4 1.0", "0 1"));
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame#4/PartGridButton(Clone)", "click " + Pop + "Buttons/OperButton");
        string queue = app.File("PartDelete.xml");
        Assert.Contains("id=\"300002\"", queue);
        Assert.Contains("id=\"300001\"", queue);
        Assert.DoesNotContain("id=\"300003\"", queue);
        Assert.Contains("DeleteMask", app.Do("show " + View + "Grid/Frame#2"));
        app.Do("click " + View + "Grid/Frame#2/PartGridButton(Clone)");
        Assert.Contains("Sold in 59:", app.Line(Pop + "Show/TextRemark"));

        Past(app, "PartDelete.xml", "timeDelete");
        App later = new App(app.dataPath, "VSMainMenu");
        later.Do("wait 1");
        Assert.Equal(1, later.File("PartWarehouse/WeaponLight.xml").Split("<PartData").Length - 1);
        Assert.Contains("money=\"" + (100 + 240 + 160) + "\"", later.File("VSAccount.xml"));
    }

    [Fact]
    public void P3_FragmentsAreCountedPaidAndKept()
    {
        App app = Menu("VSAccount", Rich, "PartFragment", Fragments(25));
        Assert.Contains("10/25", app.Line(Make + "WeaponLight/TextFragment"));
        app.Do("click " + Make + "WeaponLight/ButtonCreate", "wait 1");
        Assert.Contains("10/15", new App(app.dataPath, "VSMainMenu").Line(Make + "WeaponLight/TextFragment"));
    }

    [Fact]
    public void P4_CraftingChargesAllThreeCostsShowsThePartAndRefusesAShortfall()
    {
        App app = Menu("VSAccount", "<Account money=\"1500\" productPoint=\"40\" />", "PartFragment", Fragments(10));
        app.Do("click " + Make + "WeaponLight/ButtonCreate");
        Assert.Contains("Bar3", app.Do("show " + Make + "WeaponLight/Progress"));
        app.Do("wait 1");
        Assert.Contains("Laser", app.Line(Pop + "Show/TextName"));
        Assert.Contains("money=\"500\" bill=\"0\" productPoint=\"20\"", app.File("VSAccount.xml"));
        Assert.Contains("count=\"0\"", app.File("PartFragment.xml"));
        Assert.Contains("color=#FF0000FF", app.Line(Make + "WeaponLight/TextFragment"));
        Assert.Contains("color=#FF0000FF", app.Line(Make + "WeaponLight/TextMoney"));
        Assert.Contains("[button off]", app.Line(Make + "WeaponLight/ButtonCreate"));

        App poor = Menu("VSAccount", "<Account money=\"5000\" productPoint=\"5\" />", "PartFragment", Fragments(10));
        Assert.Contains("color=#FF0000FF", poor.Line(Make + "WeaponLight/TextProductPoint"));
        poor.Do("click " + Make + "WeaponLight/ButtonCreate", "wait 1");
        Assert.False(File.Exists(Path.Combine(poor.dataPath, "PartWarehouse/WeaponLight.xml")));
        Assert.Contains("count=\"10\"", poor.File("PartFragment.xml"));
    }

    [Fact]
    public void P5_RandomPartsSpendTheQualityBudgetWithinTheirConditions()
    {
        App app = Menu();
        object q0 = app.Call("PartRandom", "CreatePart", "Laser", 0);
        Assert.Equal(1f, app.Get(q0, "valueRate"));
        Assert.Equal(0, app.Get(app.Get(q0, "charList"), "Count"));
        for (int i = 0; i < 40; i++)
        {
            int q = 1 + i % 4;
            object part = app.Call("PartRandom", "CreatePart", i % 2 == 0 ? "Laser" : "Railgun", q);
            float rate = (float)app.Get(part, "valueRate");
            Assert.InRange(rate, 0.75f, 1.25f);
            string chars = string.Join(",", ((System.Collections.IEnumerable)app.Get(part, "charList")).Cast<object>().Select(c => app.Get(c, "type").ToString()));
            string skills = string.Join(",", ((System.Collections.IEnumerable)app.Get(part, "skillList")).Cast<object>().Select(s => app.Get(s, "name")));
            if (q < 2) Assert.DoesNotContain("WeaponCritProbAdd", chars);
            if (q < 3) Assert.Equal("", skills);
            Assert.True(skills.Split(',').Length <= 1);
        }
    }

    const string Design = "<PartProductItem state=\"NoStart\" startTime=\"2020-01-01T00:00:00\"><Design isSpecial=\"true\"><ProductCost min=\"30\" productPointCost=\"50\" moneyCost=\"2000\" /><BillPurchaseCost billCost=\"80\" /><PartData name=\"{0}\" level=\"1\" quality=\"3\" valueRate=\"1\" /></Design></PartProductItem>";

    [Fact]
    public void P6_DesignsAreProducedByNetworkTimeBoughtWithBillOrSold()
    {
        string product = W + "PageProduct/";
        App app = Menu("VSAccount", Rich, "PartProduct", "<PartProduct>" + string.Format(Design, "Railgun") + string.Format(Design, "PowerCell") + string.Format(Design, "Laser") + "</PartProduct>");
        app.Do("click " + W + "Tabs/Product", "click " + product + "Grid/Product", "click PopupPartProductInfoWindow/Buttons/OperButton#2");
        Assert.Contains("Progressing", app.Line(product + "Grid/Product/State"));
        Assert.Contains("money=\"3000\" bill=\"100\" productPoint=\"50\"", app.File("VSAccount.xml"));
        app.Do("click " + product + "Grid/Product");
        Assert.Matches("(30:00|29:5.) left", app.Line("PopupPartProductInfoWindow/State/TextState"));
        app.Do("click PopupPartProductInfoWindow/Background", "click " + product + "Grid/Product#2", "click PopupPartProductInfoWindow/Buttons/OperButton#3");
        Assert.Contains("PowerCell", app.File("PartWarehouse/ModuleNormal.xml"));
        app.Do("click " + product + "Grid/Product#2", "click PopupPartProductInfoWindow/Buttons/OperButton");
        Assert.Contains("Production 1/40", app.Line(product + "TextCapacity"));
        Assert.Contains("money=\"3200\" bill=\"20\"", app.File("VSAccount.xml"));

        Past(app, "PartProduct.xml", "startTime");
        App later = new App(app.dataPath, "VSMainMenu");
        later.Do("wait 1");
        Assert.Contains("Railgun", later.File("PartWarehouse/WeaponHeavy.xml"));
        Assert.DoesNotContain("Design", later.File("PartProduct.xml"));
    }

    [Fact]
    public void P7_ThePopupSellsForMoneyAndLevelsUpToThirty()
    {
        App app = Menu("VSAccount", Rich, "PartWarehouse/WeaponLight", Lasers("1 1", "2 1 30"));
        app.Do("click " + W + "Tabs/Warehouse", "click " + View + "TypeFilter/WeaponLight", "click " + View + "Grid/Frame#2/PartGridButton(Clone)");
        Assert.Contains("Level 1", app.Line(Pop + "Show/TextLevel"));
        Assert.Contains("Level up for 200 Money", app.Line(Pop + "Show/TextLevelUpCost"));
        app.Do("click " + Pop + "Buttons/OperButton#2");
        Assert.Contains("Level 2", app.Line(Pop + "Show/TextLevel"));
        app.Do("click " + View + "Grid/Frame/PartGridButton(Clone)");
        Assert.Contains("Level 30", app.Line(Pop + "Show/TextLevel"));
        Assert.Contains("[button off]", app.Line(Pop + "Buttons/OperButton#2"));
        app.Do("click " + Pop + "Buttons/OperButton");
        app.Do("click " + W + "Tabs/Make");
        Assert.Contains("money=\"" + (5000 - 200 + 300 + 50 * 29 * 3) + "\"", app.File("VSAccount.xml"));
        Assert.Contains("level=\"2\"", app.File("PartWarehouse/WeaponLight.xml"));
        Assert.DoesNotContain("300002", app.File("PartWarehouse/WeaponLight.xml"));
    }

    [Fact]
    public void P8_TheBrowserPagesFiltersAndCountsAgainstCapacity()
    {
        App app = Menu("PartWarehouseInfo", "<PartWarhouseInfo><Capacity>9</Capacity></PartWarhouseInfo>",
            "PartWarehouse/WeaponLight", Lasers(Enumerable.Repeat("1 1", 11).ToArray()), "PartWarehouse/ShieldGen", "<PartWarehouse><PartData id=\"500001\" name=\"ShieldGen1\" level=\"1\" quality=\"1\" valueRate=\"1\" /></PartWarehouse>");
        app.Do("click " + W + "Tabs/Warehouse");
        Assert.Contains("\"Warehouse <color=#FF0000FF>12</color>/9\"", app.Line(View + "TextCapacity"));
        app.Do("click " + View + "TypeFilter/ShieldGen");
        Assert.DoesNotContain("Laser", app.Do("show " + View + "Grid"));
        Assert.Contains("ShieldGen1", app.Do("show " + View + "Grid"));
        app.Do("click " + View + "TypeFilter/ShieldGen");
        Assert.Contains("1/2", app.Line(View + "TextPage"));
        app.Do("click " + View + "ButtonNext");
        Assert.Contains("2/2", app.Line(View + "TextPage"));
        Assert.False(File.Exists(Path.Combine(app.dataPath, "PartWarehouse/MainFrame.xml")));
        app.Do("click " + W + "Tabs/Make");
        Assert.True(File.Exists(Path.Combine(app.dataPath, "PartWarehouse/MainFrame.xml")));
    }

    [Fact]
    public void P9_WorkshopTabsSwitchPages()
    {
        App app = Menu();
        Assert.Contains("PageMake", app.Do("show " + W));
        app.Do("click " + W + "Tabs/Product");
        string shown = app.Do("show " + W);
        Assert.Contains("PageProduct", shown);
        Assert.DoesNotContain("PageMake", shown);
        Assert.Contains("[button off]", app.Line(W + "Tabs/Product"));
    }
}
