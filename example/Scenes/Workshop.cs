// The part workshop of the main menu, open as a dialog: tabs for its pages (fragment crafting,
// production, and the warehouse browser, whose tab also shows its view), the part info popup, and
// the production entry's popup dialog.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Builds the main menu's workshop objects. An existing object named Canvas is reused and a new
    /// one is made only when none is found, so the info popup goes under the scene's own canvas.
    /// </summary>
    [Scene("VSMainMenu")]
    static void Workshop()
    {
        Transform canvas = (GameObject.Find("Canvas") ?? Ui.Obj("Canvas", null)).transform;
        PartInfoPopup(canvas);

        // The workshop box has no parent, so it is a root object, and every page and the tab row
        // hang under it. The warehouse page is built before the pages array because its box is
        // needed again for the extra tab listener below.
        PartWorkshopMsgBox box = Ui.Add<PartWorkshopMsgBox>("PartWorkshopMsgBox", null);
        Transform tabs = Ui.Obj("Tabs", box.transform).transform;
        PartWarehouseMsgBox warehouse = WarehousePage(box.transform);
        // Pages and tab names share an index. The click on tab i calls OnClickTab on the box with
        // i as its argument, so the order here must stay in step with names.
        box.pages = new[] { MakePage(box.transform), ProductPage(box.transform), warehouse.gameObject };
        string[] names = { "Make", "Product", "Warehouse" };
        box.tabs = new Button[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            box.tabs[i] = Ui.Button(names[i], tabs, box, "OnClickTab", i);
            // Every page starts hidden.
            box.pages[i].SetActive(false);
        }
        // The Warehouse tab also calls ShowView on the warehouse box, besides OnClickTab. This
        // relies on Warehouse staying at index 2.
        box.tabs[2].onClick.AddPersistentListener(warehouse, "ShowView");
    }

    /// <summary>
    /// Makes one item frame for each PartFragmentType value below __Count. Each frame is named
    /// after its type and takes the enum value of its index, so with a __Count of 3 it makes items
    /// 0 to 2.
    /// </summary>
    static GameObject MakePage(Transform parent)
    {
        PartFragmentMakeView view = Ui.Add<PartFragmentMakeView>("PageMake", parent);
        view.panelMakeItem = new PartFragmentMakeItemFrame[(int)PartFragmentType.__Count];
        for (int i = 0; i < view.panelMakeItem.Length; i++)
        {
            PartFragmentMakeItemFrame item = Ui.Add<PartFragmentMakeItemFrame>(((PartFragmentType)i).ToString(), view.transform);
            item.type = (PartFragmentType)i;
            view.panelMakeItem[i] = item;
            item.textMoney = Ui.Text("TextMoney", item.transform);
            item.textProductPoint = Ui.Text("TextProductPoint", item.transform);
            item.textFragment = Ui.Text("TextFragment", item.transform);
            item.buttonCreate = Ui.Add<CibaButton>("ButtonCreate", item.transform);
            // Ui.Add makes only the CibaButton, so its Image is added on the same object here.
            item.buttonCreate.gameObject.AddComponent<Image>();
            item.panelMakeProgress = Ui.Add<PartFragmentMakeProgress>("Progress", item.transform);
            // The progress panel gets the child images Bar1, Bar2 and Bar3, and stays hidden until
            // shown.
            for (int b = 1; b <= 3; b++) Ui.Image("Bar" + b, item.panelMakeProgress.transform);
            item.panelMakeProgress.gameObject.SetActive(false);
        }
        return view.gameObject;
    }

    /// <summary>
    /// Shared paging layout for the product and warehouse views, with page sizes of 8 and 10. The
    /// prev and next buttons get no target here, so no click listener is wired.
    /// </summary>
    static void PageButtons(CibaPageGridView view, int pageSize)
    {
        view.gridRoot = Ui.Obj("Grid", view.transform).transform;
        view.pageSize = pageSize;
        view.buttonPrev = Ui.Button("ButtonPrev", view.transform, null, null);
        view.buttonNext = Ui.Button("ButtonNext", view.transform, null, null);
        view.textPage = Ui.Text("TextPage", view.transform);
    }

    /// <summary>
    /// The capacity text carries a CibaTextLocalize with the caller's key: ProductCapacity or
    /// WarehouseCapacity.
    /// </summary>
    static Text CapacityText(Transform parent, string key)
    {
        Text text = Ui.Text("TextCapacity", parent);
        text.gameObject.AddComponent<CibaTextLocalize>().key = key;
        return text;
    }

    static GameObject ProductPage(Transform parent)
    {
        PartProductView view = Ui.Add<PartProductView>("PageProduct", parent);
        view.textCapacity = CapacityText(view.transform, "ProductCapacity");
        PageButtons(view, 8);
        // The grid frame prefab is built by the lambda, and its objects start with no parent.
        view.prefabGridFrame = Runtime.BuildAsset(() =>
        {
            PartProductGridButton b = Ui.Add<PartProductGridButton>("Product", null);
            b.gameObject.AddComponent<Button>();
            b.imageQuality = Ui.Image("Quality", b.transform);
            b.imagePartIcon = Ui.Image("Icon", b.transform);
            b.imageState = Ui.Image("State", b.transform);
            b.imageProgress = Ui.Image("Progress", b.transform);
            // The three state sprites and colours pair by index: NoStart with white, Progressing
            // with yellow, Complete with green.
            b.spriteState = States("GUI/PartProductState/", "NoStart", "Progressing", "Complete");
            b.colorState = new[] { Color.white, Color.yellow, Color.green };
            return b.gameObject;
        });
        return view.gameObject;
    }

    /// <summary>
    /// Returns the warehouse box rather than its view, since Workshop wires ShowView on the box.
    /// </summary>
    static PartWarehouseMsgBox WarehousePage(Transform parent)
    {
        PartWarehouseMsgBox box = Ui.Add<PartWarehouseMsgBox>("PartWarehouseMsgBox", parent);
        PartWarehouseView view = Ui.Add<PartWarehouseView>("View", box.transform);
        box.partView = view;
        view.textCapacity = CapacityText(view.transform, "WarehouseCapacity");
        view.panelTypeFilter = Ui.Obj("TypeFilter", view.transform).transform;
        for (int i = 0; i < (int)PartFragmentType.__Count; i++)
        {
            PartWarehousePartTypeFilterButton filter = Ui.Add<PartWarehousePartTypeFilterButton>(((PartFragmentType)i).ToString(), view.panelTypeFilter);
            filter.type = (PartFragmentType)i;
            filter.gameObject.AddComponent<Button>();
            // The icon sprite is loaded from Resources under GUI/PartFragmentIcon/ plus the type's
            // enum name.
            Ui.Image("Icon", filter.transform).sprite = Resources.Load<Sprite>("GUI/PartFragmentIcon/" + filter.type);
            filter._image = Ui.Image("Selected", filter.transform);
        }
        PageButtons(view, 10);
        view.prefabGridFrame = Runtime.BuildAsset(() =>
        {
            PartWarehouseGridFrame frame = Ui.Add<PartWarehouseGridFrame>("Frame", null);
            frame.gameObject.AddComponent<Image>();
            Ui.Image("Border", frame.transform);
            // Each grid frame carries a prefab of its own, built from PartGridButtonPrefab inside
            // the frame's builder.
            frame.prefabPartGridButton = Runtime.BuildAsset(PartGridButtonPrefab);
            return frame.gameObject;
        });
        Ui.Button("ButtonUnitEditor", view.transform, view, "OnClickUnitEditor");
        return box;
    }

    /// <summary>
    /// A popup whose Background button exits the modal dialog with Close. The panel from PartInfo
    /// then gets three sub-panels under the root: production cost, bill purchase and state.
    /// </summary>
    [Prefab("ModalDialog/PopupPartProductInfoWindow")]
    static GameObject PopupPartProductInfoWindow()
    {
        GameObject root = Ui.Obj("PopupPartProductInfoWindow", null);
        CibaModalDialog dialog = root.AddComponent<CibaModalDialog>();
        Ui.Button("Background", root.transform, dialog, "Exit", ModalDialogExitCode.Close);
        root.AddComponent<CibaPopupWindow>();
        PartProductInfoPanel panel = PartInfo<PartProductInfoPanel>(root);
        panel.panelProductCost = Ui.Obj("ProductCost", root.transform);
        panel.textMoneyCost = Ui.Text("TextMoneyCost", panel.panelProductCost.transform);
        panel.textProductPointCost = Ui.Text("TextProductPointCost", panel.panelProductCost.transform);
        panel.textTimeCost = Ui.Text("TextTimeCost", panel.panelProductCost.transform);
        panel.panelBillPurchase = Ui.Obj("BillPurchase", root.transform);
        panel.textBillPurchaseCost = Ui.Text("TextBillPurchaseCost", panel.panelBillPurchase.transform);
        panel.panelState = Ui.Obj("State", root.transform);
        panel.imageProgress = Ui.Image("Progress", panel.panelState.transform);
        panel.textState = Ui.Text("TextState", panel.panelState.transform);
        return root;
    }
}
