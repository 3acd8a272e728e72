/*
 * Shop tests build saves through App.Menu, click the Canvas/Shop tabs and buttons, and check the
 * yes/no, OK, chest and text popups. They also check the account and info files. Times are written
 * relative to DateTime.Now, so recovery timers start part-way through a period. One test sets the
 * payment handler's answerPaid field to get a paid answer.
 */
using System;
using Xunit;

public class ShopTests
{
    const string S = "Canvas/Shop/";

    [Fact]
    public void H1BuyWithMoneyTakesThePriceAndGrantsTooLittleMoneyChangesNothing()
    {
        App app = App.Menu("VSAccount", "<Account money=\"250\" />", "VSInfo", "<Info fuel=\"10\" />");
        app.Do("click " + S + "Tabs/Other", "click " + S + "PanelOther/FuelPack/ButtonBuy");
        // The fuel pack asks for confirmation before any money is taken.
        Assert.Contains("10 Fuel, up to the limit.", app.Line("MessageBoxYesNo/TextMsg"));
        app.Do("click MessageBoxYesNo/ButtonYes");
        // 10 fuel plus the pack's 10 gives 20 of 30, and 250 − 200 leaves 50.
        Assert.Contains("20/30", app.Line(S + "Header/Fuel/TextFuel"));
        Assert.Contains("money=\"50\"", app.File("VSAccount.xml"));

        app.Do("click " + S + "PanelOther/FuelPack/ButtonBuy");
        // 50 is below the 200 price, so the purchase is refused before any yes/no box appears.
        Assert.Contains("Not enough money.", app.Line("PopupTextWindow"));
        Assert.DoesNotContain("MessageBoxYesNo", app.Do("show"));
        Assert.Contains("money=\"50\"", app.File("VSAccount.xml"));
    }

    [Fact]
    public void H2CountRecoverRegainsAUseByNetworkTime()
    {
        // The last use was 29.5 minutes ago, so with a 30-minute recovery about 30 seconds remain.
        // This matches "00:1x", "00:2x" or "00:30".
        string last = DateTime.Now.AddMinutes(-29.5).ToString();
        App app = App.Menu("VSShopList", "<ShopList><Shop name=\"VideoChest\"><DataFields name=\"\" curCount=\"0\" lastTime=\"" + last + "\" /></Shop></ShopList>",
            "VSResearch2", "<VSResearch><Item name=\"Light1\" blueprintCount=\"0\" /></VSResearch>");
        const string item = S + "PanelOther/VideoChest/";
        app.Do("click " + S + "Tabs/Other");
        Assert.Contains("0/1", app.Line(item + "TextCornerMark"));
        Assert.Matches("Next in 00:([12][0-9]|30)", app.Line(item + "TextState"));
        // 31 seconds outlast the remaining half minute.
        app.Do("wait 31");
        Assert.Contains("1/1", app.Line(item + "TextCornerMark"));
        Assert.DoesNotContain("TextState", app.Do("show " + item));

        app.Do("click " + item + "ButtonBuy");
        // The chest gives 2 to 5 blueprints of a single unit.
        Assert.Matches("\\w+ blueprint x[2-5]", app.Line("MessageBoxChest/TextContents"));
        Assert.Contains("0/1", app.Line(item + "TextCornerMark"));
        // Used just now, so the next use is just under 30 minutes away.
        Assert.Contains("Next in 29:", app.Line(item + "TextState"));
    }

    [Fact]
    public void StockRulesOneTimeSellsOutVipSellsOutFuelStopsAtTheLimit()
    {
        App app = App.Menu("VSAccount", "<Account money=\"5000\" />");
        app.Do("click " + S + "Tabs/Other", "click " + S + "PanelOther/FuelPack/ButtonBuy");
        // Fuel starts full here, so buying more is refused.
        Assert.Contains("Fuel is full.", app.Line("PopupTextWindow"));
        app.Do("click " + S + "PanelOther/LightBlueprint/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        // The one-time blueprint gives 10 blueprints and costs 1000, as the 4000 balance after
        // reload shows.
        Assert.Contains("blueprintCount=\"10\"", app.File("VSResearch2.xml"));

        App again = new App(app.dataPath, "VSMainMenu");
        again.Do("click " + S + "Tabs/Other");
        Assert.Contains("Bought", again.Line(S + "PanelOther/LightBlueprint/TextState"));
        Assert.DoesNotContain("ButtonBuy", again.Do("show " + S + "PanelOther/LightBlueprint"));
        Assert.Contains("money=\"4000\"", again.File("VSAccount.xml"));

        App vip = App.Menu("VSInfo", "<Info isVip=\"true\" />");
        // The VIP flag alone marks the VIP offer as bought.
        Assert.Contains("Bought", vip.Line(S + "PanelRecommend/Vip/TextState"));
        Assert.DoesNotContain("ButtonBuy", vip.Do("show " + S + "PanelRecommend/Vip"));
    }

    [Fact]
    public void H3InAppPurchaseFailsUnpaidAndOnlyATestsPaidAnswerGrantsVip()
    {
        App app = App.Menu();
        app.Do("click " + S + "PanelRecommend/Vip/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        // Without answerPaid the payment fails and the VIP offer stays unbought.
        Assert.Contains("Payment failed.", app.Line("MessageBoxOK/TextMsg"));
        Assert.DoesNotContain("Bought", app.Do("show " + S + "PanelRecommend/Vip"));

        app.Set("com.ixsarel.iap.IAppPayHandler", "answerPaid", true);
        app.Do("click MessageBoxOK/ButtonOk", "click " + S + "PanelRecommend/Vip/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        Assert.Contains("Payment complete.", app.Line("MessageBoxOK/TextMsg"));
        // VIP raises fuel and its maximum to 40, sets the video chest count to 6 and raises
        // warehouse capacity to 100.
        Assert.Contains("isVip=\"true\" fuel=\"40\" maxFuel=\"40\" Chest_VedioCount=\"6\"", app.File("VSInfo.xml"));
        Assert.Contains("<Capacity>100</Capacity>", app.File("PartWarehouseInfo.xml"));
        Assert.Contains("40/40", app.Line(S + "Header/Fuel/TextFuel"));

        app.Do("click MessageBoxOK/ButtonOk", "click " + S + "Tabs/BuyBill", "click " + S + "PanelBill/Bill100/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        // Bill100 adds 100, so 110 means 10 were held before.
        Assert.Contains("bill=\"110\"", app.File("VSAccount.xml"));
    }

    [Fact]
    public void H4VideoRewardAfterTheAdOrAtOnceForVip()
    {
        App app = App.Menu();
        Assert.Contains("Watch video", app.Line(S + "PanelRecommend/VideoMoney/ButtonBuy/TextTitle"));
        Assert.DoesNotContain("TextPrice", app.Do("show " + S + "PanelRecommend/VideoMoney"));
        app.Do("click " + S + "PanelRecommend/VideoMoney/ButtonBuy");
        // Watching the ad grants 500 money.
        Assert.Contains("money=\"500\"", app.File("VSAccount.xml"));

        App vip = App.Menu("VSInfo", "<Info isVip=\"true\" />");
        Assert.Contains("\"Get\"", vip.Line(S + "PanelRecommend/VideoMoney/ButtonBuy/TextTitle"));
        vip.Do("click " + S + "PanelRecommend/VideoMoney/ButtonBuy");
        Assert.Contains("money=\"500\"", vip.File("VSAccount.xml"));
    }

    [Fact]
    public void H5TabsSwitchPanelsAndCountersCountToTheBalance()
    {
        string fuelTime = DateTime.Now.AddMinutes(-13).ToString("o");
        App app = App.Menu("VSAccount", "<Account bill=\"10005\" productPoint=\"12345678\" />", "VSInfo", "<Info fuel=\"10\" fuelTime=\"" + fuelTime + "\" />");
        // 10005 shows as "10K" and 12345678 as "12M", with whole thousands and millions truncated.
        Assert.Contains("\"10K\"", app.Line(S + "Header/Bill/TextValue"));
        Assert.Contains("\"12M\"", app.Line(S + "Header/ProductPoint/TextValue"));
        Assert.Contains("12/30", app.Line(S + "Header/Fuel/TextFuel"));
        // Fits a six-minute period: 13 minutes give two units over the 10 held and leave about
        // five minutes, shown as 04:xx.
        Assert.Contains("+1 in 04:", app.Line(S + "Header/Fuel/TextFuelRecover"));

        app.Do("click " + S + "Tabs/Other");
        Assert.Contains("not active", app.Do("show " + S + "PanelRecommend"));
        Assert.Contains("MoneyPack", app.Do("show " + S + "PanelOther"));
        // The inactive tab's icon is dimmed to alpha 33.
        Assert.Contains("color=#FFFFFF33", app.Line(S + "Tabs/Recommend/Icon"));

        app.Do("click " + S + "PanelOther/MoneyPack/ButtonBuy", "click MessageBoxYesNo/ButtonYes");
        // Right after buying, the counter still shows "10K". A second later it shows 9995 in full,
        // after the pack took 10 bill and granted money to 5000.
        Assert.Contains("\"10K\"", app.Line(S + "Header/Bill/TextValue"));
        app.Do("wait 1");
        Assert.Contains("\"9995\"", app.Line(S + "Header/Bill/TextValue"));
        Assert.Contains("money=\"5000\"", app.File("VSAccount.xml"));
    }
}
