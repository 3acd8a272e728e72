// The shop panel of the main menu: header counters, four tabs, the tab panels that VSShopPanel
// fills with VSShopItem3 copies, and the chest dialog that the shop opens.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    [Scene("VSMainMenu")]
    static void Shop()
    {
        Transform canvas = (GameObject.Find("Canvas") ?? Ui.Obj("Canvas", null)).transform;
        Transform shop = Ui.Obj("Shop", canvas).transform;

        // The header panel keeps the Money image and the ProductPoint, Bill and Fuel sub-panels as
        // GameObjects. Each sub-panel's own component also gets its text or image fields.
        VSAccountStatePanel header = Ui.Add<VSAccountStatePanel>("Header", shop);
        header.panelMoney = Ui.Image("Money", header.transform).gameObject;
        VSProductPointPanel productPoint = Ui.Add<VSProductPointPanel>("ProductPoint", header.transform);
        productPoint.textValue = Ui.Text("TextValue", productPoint.transform);
        header.panelProductPoint = productPoint.gameObject;
        VSBillPanel bill = Ui.Add<VSBillPanel>("Bill", header.transform);
        bill.textValue = Ui.Text("TextValue", bill.transform);
        header.panelBill = bill.gameObject;
        VSFuelPanel fuel = Ui.Add<VSFuelPanel>("Fuel", header.transform);
        fuel.textFuel = Ui.Text("TextFuel", fuel.transform);
        fuel.textFuelRecover = Ui.Text("TextFuelRecover", fuel.transform);
        fuel.imageFuelRecoverProcess = Ui.Image("ImageFuelRecoverProcess", fuel.transform);
        header.panelFuel = fuel.gameObject;

        Transform tabs = Ui.Obj("Tabs", shop).transform;
        // VSShopPanel sits on the "Shop" object itself. Its four tab panels are siblings of "Tabs"
        // and "Header".
        VSShopPanel panel = shop.gameObject.AddComponent<VSShopPanel>();
        panel.panelRecommend = Ui.Obj("PanelRecommend", shop).transform;
        panel.panelBill = Ui.Obj("PanelBill", shop).transform;
        panel.panelGift = Ui.Obj("PanelGift", shop).transform;
        panel.panelOther = Ui.Obj("PanelOther", shop).transform;
        // The item prefab is built once from ShopItem, and its VSShopItem3 component is what the
        // panel keeps.
        panel.itemPrefab = Runtime.BuildAsset(ShopItem).GetComponent<VSShopItem3>();
        // panels and names use the same index: for example, index 1 pairs panelBill with the tab
        // named "BuyBill".
        Transform[] panels = { panel.panelRecommend, panel.panelBill, panel.panelGift, panel.panelOther };
        string[] names = { "Recommend", "BuyBill", "Gift", "Other" };
        VSShopGuide[] guides = new VSShopGuide[4];
        GameObject[] highLights = new GameObject[4];
        Image[] icons = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            guides[i] = Ui.Add<VSShopGuide>(names[i], tabs);
            // Each tab's Button gets a persistent listener that calls OnClick on that tab's own
            // VSShopGuide.
            guides[i].gameObject.AddComponent<Button>().onClick.AddPersistentListener(guides[i], "OnClick", null);
            highLights[i] = Ui.Image("HighLight", guides[i].transform).gameObject;
            icons[i] = Ui.Image("Icon", guides[i].transform);
            // Only the Recommend panel, index 0, starts active.
            panels[i].gameObject.SetActive(i == 0);
        }
        // This is a second pass because every guide needs all four panels, highlights and icons.
        // Those arrays are only full once the first loop has finished.
        foreach (VSShopGuide guide in guides)
        {
            guide.panel1 = panels[0].gameObject;
            guide.panel2 = panels[1].gameObject;
            guide.panel3 = panels[2].gameObject;
            guide.panel4 = panels[3].gameObject;
            guide.highLight1 = highLights[0];
            guide.highLight2 = highLights[1];
            guide.highLight3 = highLights[2];
            guide.highLight4 = highLights[3];
            guide.icon1 = icons[0];
            guide.icon2 = icons[1];
            guide.icon3 = icons[2];
            guide.icon4 = icons[3];
        }
    }

    /// <summary>One shop entry; VSShopPanel copies it into the tab panels.</summary>
    static GameObject ShopItem()
    {
        GameObject go = Ui.Obj("ShopItem", null);
        VSShopItem3 item = go.AddComponent<VSShopItem3>();
        // The recommend panel and the recommend badge both start hidden.
        item.panelRecommend = Ui.Image("PanelRecommend", go.transform).gameObject;
        item.panelRecommend.SetActive(false);
        item.imageIcon = Ui.Image("ImageIcon", go.transform);
        item.textName = Ui.Text("TextName", go.transform);
        item.textState = Ui.Text("TextState", go.transform);
        item.textCornerMark = Ui.Text("TextCornerMark", go.transform);
        item.textPrice = Ui.Text("TextPrice", go.transform);
        item.recommend = Ui.Image("Recommend", go.transform);
        item.recommend.gameObject.SetActive(false);
        // The buy button is a CibaButton with its own Image and title text. The description button
        // is made with null for both its target and its method.
        item.buttonBuy = Ui.Add<CibaButton>("ButtonBuy", go.transform);
        item.buttonBuy.gameObject.AddComponent<Image>();
        item.buttonBuy.textTitle = Ui.Text("TextTitle", item.buttonBuy.transform);
        item.buttonDesc = Ui.Button("ButtonDesc", go.transform, null, null);
        return go;
    }

    [Prefab("ModalDialog/MessageBoxChest")]
    static GameObject MessageBoxChest()
    {
        GameObject box = Ui.Obj("MessageBoxChest", null);
        // The chest box carries both the modal dialog and the chest panel on one root. The OK
        // button calls Exit on the dialog with ModalDialogExitCode.OK, and its label is not kept
        // in any field.
        CibaModalDialog dialog = box.AddComponent<CibaModalDialog>();
        VSChestPanel chest = box.AddComponent<VSChestPanel>();
        chest.textTitle = Ui.Text("TextTitle", box.transform);
        chest.textContents = Ui.Text("TextContents", box.transform);
        Ui.Button("ButtonOk", box.transform, dialog, "Exit", ModalDialogExitCode.OK);
        return box;
    }
}
