// The unit editor scene: the camera, the node the unit models stand on, and the canvas with the
// unit switch, the slot layer buttons, the range button, the unit info panel (stats, nick name,
// rename and main-frame level up), the warehouse grid for a layer, the slot frame lists and the
// part info popup; and its prefabs: the draggable part button and the slot frames.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    [Scene("VSUnitEditor")]
    static void UnitEditor()
    {
        // The scene camera also carries a tk2dCamera. VSUnitEditorMain keeps that camera and a
        // separate root, "UnitModels", for the unit models.
        Camera camera = Ui.Add<Camera>("Main Camera", null);
        camera.gameObject.AddComponent<tk2dCamera>();
        VSUnitEditorMain main = Ui.Add<VSUnitEditorMain>("EditorMain", null);
        main.gameCamera = camera;
        main.nodeUnitModelList = Ui.Obj("UnitModels", null).transform;

        Transform canvas = Ui.Obj("Canvas", null).transform;
        // The editor UI component lives on the canvas. Main holds a reference to it, and it
        // records the canvas as its uiRoot.
        VSUnitEditorUI ui = canvas.gameObject.AddComponent<VSUnitEditorUI>();
        main.ui = ui;
        ui.uiRoot = canvas;
        Transform panel = Ui.Obj("Main", canvas).transform;
        ui.panelMain = panel.gameObject;
        // The explicit cast needs the "UnitModelPos" object to have a RectTransform; otherwise it
        // throws an InvalidCastException.
        main.panelUnitModelPosInUI = (RectTransform)Ui.Obj("UnitModelPos", panel).transform;
        main.panelLoading = Ui.Obj("PanelLoading", canvas);
        main.prefabPartButtonGrid = Runtime.BuildAsset(PartGridDragButtonPrefab);
        // The return button calls OnClickReturn on the editor main.
        Ui.Button("ButtonReturn", panel, main, "OnClickReturn");

        VSUnitEditorUnitSelect select = Ui.Add<VSUnitEditorUnitSelect>("UnitSelect", panel);
        select.buttonPrev = Ui.Button("ButtonPrev", select.transform, null, null);
        select.buttonNext = Ui.Button("ButtonNext", select.transform, null, null);

        Transform layers = Ui.Obj("Layers", panel).transform;
        // Makes six layer buttons, one per listed SlotLayer, each named after its enum value, for
        // example "Weapon". Each button records its layer and gets an icon and a highlight image.
        foreach (SlotLayer layer in new[] { SlotLayer.None, SlotLayer.Overall, SlotLayer.Weapon, SlotLayer.Module, SlotLayer.ModuleSkill, SlotLayer.Defence })
        {
            VSUnitEditorSlotLayerButton button = Ui.Add<VSUnitEditorSlotLayerButton>(layer.ToString(), layers);
            button.gameObject.AddComponent<Button>();
            button.slotLayer = layer;
            button.imageIcon = Ui.Image("Icon", button.transform);
            button.imageHighlight = Ui.Image("Highlight", button.transform);
        }
        ui.buttonSlotRangeShow = Ui.Add<VSUnitEditorSlotRangeShowButton>("ButtonRange", panel);
        ui.buttonSlotRangeShow.gameObject.AddComponent<Button>();
        ui.buttonSlotRangeShow.imageHighlight = Ui.Image("Highlight", ui.buttonSlotRangeShow.transform);

        // Builds two info panels from the same builder. The full one has eight stat cells, while
        // the in-layer one shows only "Power".
        ui.panelUnitInfo = UnitInfoPanel(panel, "UnitInfo", "HP", "MoveSpeed", "ShieldHP", "Attack", "Power", "ArmorLeft", "ArmorRight", "ArmorBack").gameObject;
        Transform info = ui.panelUnitInfo.transform;
        // The rename button is linked to the nick name text and to the input field, all three
        // being children of the full info panel.
        AssembleUnitInfo_NickName nickName = Ui.Add<AssembleUnitInfo_NickName>("NickName", info);
        nickName.gameObject.AddComponent<Text>();
        VSUnitEditorUnitRenameButton rename = Ui.Add<VSUnitEditorUnitRenameButton>("ButtonRename", info);
        rename.gameObject.AddComponent<Button>();
        rename.infoName = nickName;
        rename.inputField = Ui.Add<InputField>("InputName", info);
        // The level up component is added to the CibaButton's object, so both sit on
        // "ButtonLevelUp".
        Ui.Add<CibaButton>("ButtonLevelUp", info).gameObject.AddComponent<VSUnitEditorUnitMainLevelUpButton>();
        ui.panelUnitInfoInSlotLayer = UnitInfoPanel(panel, "UnitInfoInLayer", "Power").gameObject;

        VSUnitEditorPartWarehouseView warehouse = Ui.Add<VSUnitEditorPartWarehouseView>("PartWarehouse", panel);
        ui.panelPartWarehouse = warehouse.gameObject;
        warehouse.textCapacity = CapacityText(warehouse.transform, "WarehouseCapacity");
        PageButtons(warehouse, 10);
        warehouse.prefabGridFrame = Runtime.BuildAsset(() =>
        {
            VSUnitEditorPartWarehouseSlot slot = Ui.Add<VSUnitEditorPartWarehouseSlot>("Slot", null);
            slot.gameObject.AddComponent<Image>();
            Ui.Image("Border", slot.transform);
            slot.prefabPartGridDragButton = Runtime.BuildAsset(PartGridDragButtonPrefab);
            return slot.gameObject;
        });
        // The drop handler shares the warehouse object and points back at the view. Its highlight
        // image and tips text are children of the warehouse.
        VSUnitEditorPartWarehouseDrop drop = warehouse.gameObject.AddComponent<VSUnitEditorPartWarehouseDrop>();
        drop.view = warehouse;
        drop.imageDropHighlight = Ui.Image("DropHighlight", warehouse.transform);
        drop.panelDropTips = Ui.Text("DropTips", warehouse.transform).gameObject;

        // One slot frame prefab is built and shared by the four part lists. The lists are named
        // after their position, for example "PartListLeft".
        GameObject slotFrame = Runtime.BuildAsset(UnitSlotFramePrefab);
        foreach (SlotShowPosition position in new[] { SlotShowPosition.Inside, SlotShowPosition.Left, SlotShowPosition.Right, SlotShowPosition.Bottom })
        {
            VSUnitEditorUnitPartList list = Ui.Add<VSUnitEditorUnitPartList>("PartList" + position, panel);
            list.showPosition = position;
            list.prefabPartSlotFrame = slotFrame;
        }
        // The popup is built last, as a child of the canvas.
        PartInfoPopup(canvas);
    }

    /// <summary>A panel of stat cells, each named after its stat, with its value in "Value".</summary>
    static Transform UnitInfoPanel(Transform parent, string name, params string[] stats)
    {
        // The same object carries both AssembleUnitInfo_MainPanel and VSUnitEditorUnitInfoPanel.
        // With no stats passed, the panel has no cells.
        Transform panel = Ui.Add<AssembleUnitInfo_MainPanel>(name, parent).transform;
        panel.gameObject.AddComponent<VSUnitEditorUnitInfoPanel>();
        foreach (string stat in stats)
        {
            AssembleUnitInfo_CharItem item = Ui.Add<AssembleUnitInfo_CharItem>(stat, panel);
            Ui.Text("Value", item.transform);
        }
        return panel;
    }

    /// <summary>
    /// The drag button has the grid button's images but no Design image and no Button component. It
    /// adds a CanvasGroup and loads only the Empty and Delete state sprites.
    /// </summary>
    static GameObject PartGridDragButtonPrefab()
    {
        PartGridDragButton b = Ui.Add<PartGridDragButton>("PartGridDragButton", null);
        b.gameObject.AddComponent<Image>();
        b.gameObject.AddComponent<CanvasGroup>();
        b.imageQuality = Ui.Image("Quality", b.transform);
        b.imagePartIcon = Ui.Image("Icon", b.transform);
        b.imageType = Ui.Image("Type", b.transform);
        b.imageState = Ui.Image("State", b.transform);
        b.textLevel = Ui.Text("TextLevel", b.transform);
        b.imageDeleteMask = Ui.Image("DeleteMask", b.transform);
        b.spriteState = States("GUI/PartState/", "Empty", "Delete");
        return b.gameObject;
    }

    static GameObject UnitSlotFramePrefab()
    {
        VSUnitEditorUnitSlot frame = Ui.Add<VSUnitEditorUnitSlot>("SlotFrame", null);
        frame.gameObject.AddComponent<CanvasGroup>();
        frame.imageType = Ui.Image("Type", frame.transform);
        frame.imageDropHighlight = Ui.Image("DropHighlight", frame.transform);
        // The LineRenderer sits on a "Line" child of the slot frame, not on the frame itself. The
        // frame also builds its own drag button prefab.
        frame.lineRenderer = Ui.Add<LineRenderer>("Line", frame.transform);
        frame.prefabPartGridDragButton = Runtime.BuildAsset(PartGridDragButtonPrefab);
        return frame.gameObject;
    }
}
