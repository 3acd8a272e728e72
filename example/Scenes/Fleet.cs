// The fleet preparation scene: the in-use slots, the category tabs, the base panel, the item
// lists with their unit filters and drop areas, and the start, return, briefing and research
// buttons; and the prefabs and dialogs it makes: the item button, the list cell, the action button,
// the item popups, the story box, the briefing, the drivers box and the research tree.
using UnityEngine;
using UnityEngine.UI;
using GenericType = VS2GenericSource.GenericType;

static partial class Scenes
{
    /// <summary>
    /// Scenes.Build runs this when VSFleet opens.
    /// </summary>
    [Scene("VSFleet")]
    static void Fleet()
    {
        VS2FleetMain main = Ui.Add<VS2FleetMain>("FleetMain", null);
        // Unit models go under their own root, which is hidden from the start.
        main.nodeUnitModelList = Ui.Obj("UnitModels", null).transform;
        main.nodeUnitModelList.gameObject.SetActive(false);
        Transform canvas = Ui.Obj("Canvas", null).transform;
        VS2FleetUI ui = canvas.gameObject.AddComponent<VS2FleetUI>();
        main.ui = ui;
        // The canvas is both the UI's root and the object that carries VS2FleetUI.
        ui.uiRoot = canvas;
        ui.panelFleetMain = Ui.Obj("FleetMain", canvas);
        Transform panel = ui.panelFleetMain.transform;
        // One item button prefab is built once and given to every in-use slot and, through the
        // list cell, to every list, so a change to ItemButton reaches all of them.
        GameObject itemButton = Runtime.BuildAsset(ItemButton);

        Transform slots = Ui.Obj("Slots", panel).transform;
        // Only the base slot is kept: the base info panel below points at it.
        VS2FleetInUseSlot slotBase = InUseSlot("Base", slots, GenericType.Base, 0, itemButton);
        InUseSlot("Skill", slots, GenericType.BaseSkill, 0, itemButton);
        InUseSlot("Turret", slots, GenericType.Turret, 0, itemButton);
        // Five unit slots, Unit0 to Unit4 with ids 0 to 4; custom slots take their count from
        // VSFleetInUse.customUnitSlots, with ids from 0, and none are made when it is 0.
        for (int i = 0; i < 5; i++) InUseSlot("Unit" + i, slots, GenericType.Unit, i, itemButton);
        for (int i = 0; i < VSFleetInUse.customUnitSlots; i++) InUseSlot("Custom" + i, slots, GenericType.CustomUnit, i, itemButton);

        Transform types = Ui.Obj("Types", panel).transform;
        // One tab per category, named after its type, each holding its type, a highlight image and
        // an icon.
        foreach (GenericType type in new[] { GenericType.Base, GenericType.Unit, GenericType.Turret, GenericType.BaseSkill, GenericType.CustomUnit })
        {
            VS2FleetItemTypeButton tab = Ui.Button(type.ToString(), types, null, null).gameObject.AddComponent<VS2FleetItemTypeButton>();
            tab.itemType = type;
            tab.imageHighlight = Ui.Image("Highlight", tab.transform);
            tab.imageIcon = Ui.Image("Icon", tab.transform);
        }

        ui.panelBaseInfo = Ui.Obj("BaseInfo", panel);
        // The base info panel holds the slot that shows the base and, through InfoPanel, the views
        // of that item's info.
        VS2FleetBaseInfoPanel baseInfo = ui.panelBaseInfo.AddComponent<VS2FleetBaseInfoPanel>();
        baseInfo.slotBase = slotBase;
        InfoPanel(ui.panelBaseInfo.transform);

        // The list cell is built once; the lambda closes over itemButton, so every cell's drag
        // button prefab is that shared item.
        GameObject cell = Runtime.BuildAsset(() =>
        {
            GameObject go = Ui.Obj("Slot", null);
            go.AddComponent<VS2FleetItemListSlot>().prefabItemDragButton = itemButton;
            return go;
        });
        // Both list views use this cell; the item view is kept only as its GameObject.
        ui.panelItemView = ListView<VS2FleetItemListView>("ItemView", panel, cell).gameObject;
        // Only the unit view also gets the unit filter buttons.
        VS2FleetItemUnitListView unitView = ListView<VS2FleetItemUnitListView>("UnitView", panel, cell);
        ui.panelItemUnitView = unitView.gameObject;
        Transform filters = Ui.Obj("Filters", unitView.transform).transform;
        // Four filters, Light, Middle, Heavy and SkillPoint, each a button with an icon: yellow
        // and the active sprite when on, grey and the plain sprite when off.
        foreach (FleetUnitFilter filter in new[] { FleetUnitFilter.Light, FleetUnitFilter.Middle, FleetUnitFilter.Heavy, FleetUnitFilter.SkillPoint })
        {
            VS2FleetUnitFilterButton button = Ui.Button(filter.ToString(), filters, null, null).gameObject.AddComponent<VS2FleetUnitFilterButton>();
            Ui.Image("Icon", button.transform);
            button.filter = filter;
            button.colorActive = Color.yellow;
            button.colorUnactive = Color.gray;
            button.spriteActive = Resources.Load<Sprite>("GUI/Fleet/FilterActive");
            button.spriteUnactive = Resources.Load<Sprite>("GUI/Fleet/Filter");
        }

        // Start, Return, BattleInfo and Tech call the controller's methods of those names.
        ui.panelButtonPlay = Ui.Obj("ButtonPlay", panel);
        Ui.Button("Start", ui.panelButtonPlay.transform, main, "OnClickStart");
        Ui.Button("Return", ui.panelButtonPlay.transform, main, "OnClickReturn");
        Ui.Button("BattleInfo", ui.panelButtonPlay.transform, main, "OnClickBattleInfo");
        Button tech = Ui.Button("Tech", ui.panelButtonPlay.transform, main, "OnClickTech");
        Ui.Image("ToDo", tech.transform).gameObject.AddComponent<VSResearchToDo>();
        Ui.Image("Spin", tech.transform.Find("ToDo"));
        ui.panelButtonView = Ui.Obj("ButtonView", panel);
        // A second Return, under ButtonView, calls the same method; the path
        // Canvas/FleetMain/ButtonView/Return tells it from the one under ButtonPlay.
        Ui.Button("Return", ui.panelButtonView.transform, main, "OnClickReturn");

        // Loading and Tutorial hang directly from the canvas, not from the FleetMain panel; only
        // Tutorial starts hidden.
        main.panelLoading = Ui.Obj("Loading", canvas);
        main.tutorialShowPanel = Ui.Obj("Tutorial", canvas);
        Ui.Image("Slots", main.tutorialShowPanel.transform);
        main.tutorialShowPanel.SetActive(false);
    }

    static VS2FleetInUseSlot InUseSlot(string name, Transform parent, GenericType type, int slotId, GameObject itemButton)
    {
        // Each slot object has a CanvasGroup, its type and id, the shared drag button prefab, and
        // two images: its type and its drop highlight.
        GameObject go = Ui.Obj(name, parent);
        go.AddComponent<CanvasGroup>();
        VS2FleetInUseSlot slot = go.AddComponent<VS2FleetInUseSlot>();
        slot.type = type;
        slot.slotId = slotId;
        slot.prefabItemDragButton = itemButton;
        slot.imageType = Ui.Image("Type", go.transform);
        slot.imageDropHighlight = Ui.Image("DropHighlight", go.transform);
        return slot;
    }

    static T ListView<T>(string name, Transform parent, GameObject cell) where T : VS2FleetItemListView
    {
        // T is VS2FleetItemListView or a type derived from it, so the unit view goes through the
        // same setup.
        T view = Ui.Add<T>(name, parent);
        view.prefabGridFrame = cell;
        view.gridRoot = Ui.Obj("Grid", view.transform).transform;
        // The Drop child points back to its view, with its highlight image on itself and a
        // DropTips text under it.
        VS2FleetItemListDrop drop = Ui.Add<VS2FleetItemListDrop>("Drop", view.transform);
        drop.view = view;
        drop.imageDropHighlight = drop.gameObject.AddComponent<Image>();
        drop.panelDropTips = Ui.Text("DropTips", drop.transform).gameObject;
        return view;
    }

    /// <summary>An item in a slot or a list cell: its icon, level, kind and lock.</summary>
    static GameObject ItemButton()
    {
        // The item is a root with a CanvasGroup and a drag button; each child carries one info
        // view: icon, locked icon, type colour, level with extra info, lock, blueprint, drag tips
        // and unlock tips.
        GameObject go = Ui.Obj("Item", null);
        go.AddComponent<CanvasGroup>();
        go.AddComponent<VS2FleetItemDragButton>();
        Ui.Image("Icon", go.transform).gameObject.AddComponent<VS2GenericInfo_Icon>();
        Ui.Image("IconLocked", go.transform).gameObject.AddComponent<VS2GenericInfo_IconLocked>();
        Ui.Image("TypeColor", go.transform).gameObject.AddComponent<VS2GenericInfo_TypeColor>();
        Ui.Text("Level", go.transform).gameObject.AddComponent<VS2GenericInfo_LevelText>().showAddInfo = true;
        Ui.Image("Lock", go.transform).gameObject.AddComponent<VS2GenericInfo_StateLock>();
        Ui.Text("Blueprint", go.transform).gameObject.AddComponent<VS2GenericInfo_Blueprint>();
        Ui.Text("DragTips", go.transform).gameObject.AddComponent<VSFleetItemDragTips>();
        VS2GenericInfo_UnlockTips tips = Ui.Obj("UnlockTips", go.transform).AddComponent<VS2GenericInfo_UnlockTips>();
        tips.tips = Ui.Text("Tips", tips.transform).gameObject;
        return go;
    }

    /// <summary>The views of an item's info, and its action buttons.</summary>
    static VS2GenericInfoMainPanel InfoPanel(Transform at)
    {
        // The panel goes on the given object itself and the views become its children, so the
        // caller supplies the object.
        VS2GenericInfoMainPanel panel = at.gameObject.AddComponent<VS2GenericInfoMainPanel>();
        Ui.Text("Name", at).gameObject.AddComponent<VS2GenericInfo_NameText>();
        Ui.Text("Kind", at).gameObject.AddComponent<VS2GenericInfo_Name2Text>();
        VS2GenericInfo_LevelText level = Ui.Text("Level", at).gameObject.AddComponent<VS2GenericInfo_LevelText>();
        // This level view shows its label, extra info and lock, while the item button's shows only
        // the extra info.
        level.showLabel = level.showAddInfo = level.showLock = true;
        Ui.Text("LevelUpCost", at).gameObject.AddComponent<VS2GenericInfo_LevelUpCostText>().showLabel = true;
        Ui.Text("Blueprint", at).gameObject.AddComponent<VS2GenericInfo_Blueprint>().showLabel = true;
        Ui.Text("BuildPoint", at).gameObject.AddComponent<VS2GenericInfo_BuildPointText>().showLabel = true;
        Ui.Text("SkillPoint", at).gameObject.AddComponent<VS2GenericInfo_SkillPointText>().showLabel = true;
        Ui.Image("Icon", at).gameObject.AddComponent<VS2GenericInfo_Icon>();
        Ui.Button("TypeIcon", at, null, null).gameObject.AddComponent<VS2GenericInfo_TypeIcon>();
        Ui.Button("Desc", at, null, null).gameObject.AddComponent<VS2GenericInfo_DescIcon>();
        Ui.Image("Lock", at).gameObject.AddComponent<VS2GenericInfo_StateLock>();
        Ui.Text("Cooldown", at).gameObject.AddComponent<VS2GenericInfo_BaseSkillCooldownText>().showLabel = true;
        Ui.Text("SkillDesc", at).gameObject.AddComponent<VS2GenericInfo_BaseSkillDescText>();
        Ui.Text("CastType", at).gameObject.AddComponent<VS2GenericInfo_SkillCastDescText>();
        // Three star images, three build point images and two skill icon buttons.
        Transform stars = Ui.Obj("Stars", at).transform;
        stars.gameObject.AddComponent<VS2GenericInfo_StarPanel>();
        for (int i = 0; i < 3; i++) Ui.Image("Star" + i, stars);
        VS2GenericInfo_UnitBuildPointPanel points = Ui.Obj("BuildPoints", at).AddComponent<VS2GenericInfo_UnitBuildPointPanel>();
        for (int i = 0; i < 3; i++) Ui.Image("Point" + i, points.transform);
        // The build point panel's skill point text sits beside the panel under the given object,
        // not inside BuildPoints.
        points.textBuildSkillPoint = Ui.Text("TextSkillPoint", at);
        Transform skills = Ui.Obj("Skills", at).transform;
        skills.gameObject.AddComponent<VS2GenericInfo_UnitSkillPanel>();
        for (int i = 0; i < 2; i++)
        {
            VS2GenericInfo_UnitSkillIcon icon = Ui.Button("Skill" + i, skills, null, null).gameObject.AddComponent<VS2GenericInfo_UnitSkillIcon>();
            icon.imageIcon = Ui.Image("Icon", icon.transform);
        }
        VS2GenericInfo_UnlockTips tips = Ui.Obj("UnlockTips", at).AddComponent<VS2GenericInfo_UnlockTips>();
        tips.tips = Ui.Text("Tips", tips.transform).gameObject;
        // The action button list goes under the same object and is linked to the panel.
        panel.buttonList = OperButtons(at);
        return panel;
    }

    static VS2GenericOperButtonList OperButtons(Transform at)
    {
        VS2GenericOperButtonList list = Ui.Add<VS2GenericOperButtonList>("Buttons", at);
        // Each list builds its own button prefab once: a root with an icon and a title.
        list.prefabOperButton = Runtime.BuildAsset(() =>
        {
            VS2GenericOperButton button = Ui.Add<VS2GenericOperButton>("GenericOperButton", null);
            button.imageIcon = Ui.Image("Icon", button.transform);
            button.textTitle = Ui.Text("Title", button.transform);
            return button.gameObject;
        });
        return list;
    }

    /// <summary>
    /// The unit and skill popups are built the same way and differ only in name: a modal dialog, a
    /// popup window and the full info views.
    /// </summary>
    static GameObject InfoPopup(string name)
    {
        GameObject box = Ui.Obj(name, null);
        box.AddComponent<CibaModalDialog>();
        box.AddComponent<CibaPopupWindow>();
        InfoPanel(box.transform);
        return box;
    }

    [Prefab("ModalDialog/PopupUnitInfoWindow")]
    static GameObject PopupUnitInfoWindow() { return InfoPopup("PopupUnitInfoWindow"); }

    [Prefab("ModalDialog/PopupSkillInfoWindow")]
    static GameObject PopupSkillInfoWindow() { return InfoPopup("PopupSkillInfoWindow"); }

    /// <summary>A custom unit's popup: its views take the unit itself, its name and its stats.</summary>
    [Prefab("ModalDialog/PopupCustomUnitInfoWindow")]
    static GameObject PopupCustomUnitInfoWindow()
    {
        // This popup has no InfoPanel views; its main panel sits beside a nickname and five stat
        // items, each with a Value text.
        GameObject box = Ui.Obj("PopupCustomUnitInfoWindow", null);
        box.AddComponent<CibaModalDialog>();
        box.AddComponent<CibaPopupWindow>();
        VS2GenericInfoMainPanel panel = box.AddComponent<VS2GenericInfoMainPanel>();
        Ui.Add<AssembleUnitInfo_NickName>("NickName", box.transform).gameObject.AddComponent<Text>();
        foreach (string stat in new[] { "HP", "MoveSpeed", "ShieldHP", "Attack", "Power" })
        {
            // The stat items are named HP, MoveSpeed, ShieldHP, Attack and Power.
            Ui.Text("Value", Ui.Add<AssembleUnitInfo_CharItem>(stat, box.transform).transform);
        }
        panel.buttonList = OperButtons(box.transform);
        return box;
    }

    [Prefab("ModalDialog/MessageBoxVSDialog")]
    static GameObject MessageBoxVSDialog()
    {
        GameObject box = Ui.Obj("MessageBoxVSDialog", null);
        box.AddComponent<CibaModalDialog>();
        VSMsgBoxDialog dialog = box.AddComponent<VSMsgBoxDialog>();
        // Avatar, name and content sit in the Box; the Next and Skip buttons sit beside it on the
        // dialog root.
        dialog.panelBox = (RectTransform)Ui.Obj("Box", box.transform).transform;
        dialog.imageAvatar = Ui.Image("Avatar", dialog.panelBox);
        dialog.textName = Ui.Text("TextName", dialog.panelBox);
        dialog.textContent = Ui.Text("TextContent", dialog.panelBox);
        Ui.Button("ButtonNext", box.transform, dialog, "OnClickNext");
        // Next and Skip call OnClickNext and OnClickSkip on the message box; the skip button's
        // object is kept.
        dialog.buttonSkip = Ui.Button("ButtonSkip", box.transform, dialog, "OnClickSkip").gameObject;
        return box;
    }

    [Prefab("ModalDialog/MessageBoxBattleInfo")]
    static GameObject MessageBoxBattleInfo()
    {
        GameObject box = Ui.Obj("MessageBoxBattleInfo", null);
        CibaModalDialog dialog = box.AddComponent<CibaModalDialog>();
        VSMsgBoxBattleInfo info = box.AddComponent<VSMsgBoxBattleInfo>();
        info.textTitle = Ui.Text("TextTitle", box.transform);
        info.textInfo = Ui.Text("TextInfo", box.transform);
        info.textUnits = Ui.Text("TextUnits", box.transform);
        // OK calls the dialog's Exit with ModalDialogExitCode.OK.
        Ui.Button("ButtonOk", box.transform, dialog, "Exit", ModalDialogExitCode.OK);
        return box;
    }

    [Prefab("ModalDialog/MessageBoxDriverUp")]
    static GameObject MessageBoxDriverUp()
    {
        GameObject box = Ui.Obj("MessageBoxDriverUp", null);
        CibaModalDialog dialog = box.AddComponent<CibaModalDialog>();
        VSMsgBoxDriverUp drivers = box.AddComponent<VSMsgBoxDriverUp>();
        drivers.textTitle = Ui.Text("TextTitle", box.transform);
        drivers.textSlots = new Text[5];
        // Five slot buttons, Slot0 to Slot4, each pass their index to OnClickSlot and carry a Text
        // on the same object.
        for (int i = 0; i < 5; i++) drivers.textSlots[i] = Ui.Button("Slot" + i, box.transform, drivers, "OnClickSlot", i).gameObject.AddComponent<Text>();
        // Close calls Exit with ModalDialogExitCode.Close.
        Ui.Button("ButtonClose", box.transform, dialog, "Exit", ModalDialogExitCode.Close);
        return box;
    }

    [Prefab("ModalDialog/MessageBoxTechTree")]
    static GameObject MessageBoxTechTree()
    {
        GameObject box = Ui.Obj("MessageBoxTechTree", null);
        CibaModalDialog dialog = box.AddComponent<CibaModalDialog>();
        VSResearchPanel research = box.AddComponent<VSResearchPanel>();
        Transform tabs = Ui.Obj("Tabs", box.transform).transform;
        // Six tab buttons with no click target here, plus an active and a normal tab sprite.
        research.buttonLight = Ui.Button("Light", tabs, null, null);
        research.buttonMiddle = Ui.Button("Middle", tabs, null, null);
        research.buttonHeavy = Ui.Button("Heavy", tabs, null, null);
        research.buttonSuper = Ui.Button("Super", tabs, null, null);
        research.buttonSkill = Ui.Button("Skill", tabs, null, null);
        research.buttonTurret = Ui.Button("Turret", tabs, null, null);
        research.imageBtnActive = Resources.Load<Sprite>("GUI/Research/TabActive");
        research.imageBtnNormal = Resources.Load<Sprite>("GUI/Research/Tab");
        // Two content pages, each with four cards.
        research.content1 = ResearchContent("Content1", box.transform);
        research.content2 = ResearchContent("Content2", box.transform);

        // The Info popup holds the full info views and two level-up buttons, LevelUp for items and
        // BaseLevelUp with isBase set.
        GameObject popup = Ui.Obj("Info", box.transform);
        InfoPanel(popup.transform);
        foreach (bool isBase in new[] { false, true })
        {
            VSResearchLevelUpButton levelUp = Ui.Obj(isBase ? "BaseLevelUp" : "LevelUp", popup.transform).AddComponent<VSResearchLevelUpButton>();
            levelUp.isBase = isBase;
            levelUp.button = Ui.Button("Button", levelUp.transform, null, null);
            levelUp.textCost = Ui.Text("TextCost", levelUp.transform);
            levelUp.textImage = Ui.Image("Money", levelUp.transform);
        }
        // VS2GenericInfo_PopupWindow is added after its views and buttons are in place.
        popup.AddComponent<VS2GenericInfo_PopupWindow>();
        Ui.Button("ButtonClose", box.transform, dialog, "Exit", ModalDialogExitCode.Close);
        return box;
    }

    static RectTransform ResearchContent(string name, Transform parent)
    {
        // The content's transform is used as a RectTransform and sized 800 by 400.
        RectTransform content = (RectTransform)Ui.Obj(name, parent).transform;
        content.sizeDelta = new Vector2(800f, 400f);
        for (int i = 0; i < 4; i++)
        {
            VSResearchItemPanel card = Ui.Add<VSResearchItemPanel>("Card" + i, content);
            InfoCard(card);
        }
        return content;
    }

    static void InfoCard(VSResearchItemPanel card)
    {
        Transform at = card.transform;
        // The card's button list is added without a button prefab, unlike the one OperButtons
        // makes.
        VS2GenericInfoMainPanel panel = at.gameObject.AddComponent<VS2GenericInfoMainPanel>();
        panel.buttonList = Ui.Add<VS2GenericOperButtonList>("Buttons", at);
        Ui.Text("Name", at).gameObject.AddComponent<VS2GenericInfo_NameText>();
        // Complete shows white and uncomplete red; Host's show prints no colour for white.
        card.colorComplete = Color.white;
        card.colorUncomplete = Color.red;
        card.imageIcon = Ui.Image("Icon", at);
        card.textCondition = Ui.Text("TextCondition", at);
        card.textProgress = Ui.Text("TextProgress", at);
        card.imageBlueprintIcon = Ui.Image("Blueprint", at);
        card.textComplete = Ui.Text("TextComplete", at);
        card.goCost = Ui.Obj("Cost", at);
        card.textCost = Ui.Text("TextCost", card.goCost.transform);
        card.buttonDriver = Ui.Button("ButtonDriver", at, null, null);
        card.buttonOtherDriver = Ui.Button("ButtonOtherDriver", at, null, null);
        card.buttonUnlock = Ui.Button("ButtonUnlock", at, null, null);
        card.imageOnButton = Ui.Image("Image", card.buttonUnlock.transform);
    }
}
