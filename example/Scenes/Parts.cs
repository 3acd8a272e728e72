// The parts' models (Model/Part/<name>: a sprite, the Part, its behaviour, and a main frame's slots)
// and the part screens' shared pieces: the part grid button, the part info popup and its pieces.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Every part model starts from here: a sprite object loaded from "Model/Part/" plus the name,
    /// with a Part added. The callers then add the behaviour that part needs.
    /// </summary>
    static GameObject PartModel(string name)
    {
        GameObject model = SpriteObj(name, null, "Model/Part/" + name);
        model.AddComponent<Part>();
        return model;
    }

    /// <summary>
    /// Adds one named Slot to a main frame. The slot records which part kind it accepts, where its
    /// list is shown, its rotation and its local position. Only weapon slots get a range display.
    /// </summary>
    static void PartSlot(Transform frame, string name, PartSub sub, SlotShowPosition show, Vector2 position, float rotate)
    {
        Slot slot = Ui.Add<Slot>(name, frame);
        slot.slotEnable = sub;
        slot.showPosition = show;
        slot.rotate = rotate;
        slot.transform.localPosition = position;
        // Any accepted kind other than WeaponHeavy or WeaponLight stops here, so shield, armor and
        // module slots have no range child.
        if (sub != PartSub.WeaponHeavy && sub != PartSub.WeaponLight) return;
        SlotRangeShow range = Ui.Add<SlotRangeShow>("Range", slot.transform);
        // The range object needs a MeshFilter and a MeshRenderer next to SlotRangeShow. Its two
        // colors are a green at alpha 0.3 and a white at alpha 0.15.
        range.gameObject.AddComponent<MeshFilter>();
        range.gameObject.AddComponent<MeshRenderer>();
        range.colors = new[] { new Color(0f, 1f, 0f, 0.3f), new Color(1f, 1f, 1f, 0.15f) };
    }

    [Prefab("Model/Part/Frigate")]
    static GameObject PartFrigate()
    {
        GameObject model = PartModel("Frigate");
        // The "Center" marker sits 5 units above the model's origin.
        Ui.Obj("Center", model.transform).transform.localPosition = new Vector3(0f, 5f, 0f);
        // The frigate has nine slots. The two side weapon slots mirror each other: left at (-30,
        // 30) turned 20 degrees, right at (30, 30) turned -20. The left one takes a light weapon
        // and the right one a heavy weapon.
        PartSlot(model.transform, "SlotWeaponL", PartSub.WeaponLight, SlotShowPosition.Left, new Vector2(-30f, 30f), 20f);
        PartSlot(model.transform, "SlotWeaponR", PartSub.WeaponHeavy, SlotShowPosition.Right, new Vector2(30f, 30f), -20f);
        PartSlot(model.transform, "SlotWeaponC", PartSub.WeaponLight, SlotShowPosition.Bottom, new Vector2(0f, 45f), 0f);
        PartSlot(model.transform, "SlotShield", PartSub.ShieldGen, SlotShowPosition.Inside, new Vector2(0f, 0f), 0f);
        PartSlot(model.transform, "SlotArmorL", PartSub.ArmorLeft, SlotShowPosition.Left, new Vector2(-45f, 0f), 0f);
        PartSlot(model.transform, "SlotArmorR", PartSub.ArmorRight, SlotShowPosition.Right, new Vector2(45f, 0f), 0f);
        PartSlot(model.transform, "SlotArmorB", PartSub.ArmorBack, SlotShowPosition.Bottom, new Vector2(0f, -45f), 0f);
        // The normal and skill module slots sit side by side at x -15 and x 15, both 20 units
        // below the origin, and both show their lists at the bottom.
        PartSlot(model.transform, "SlotModule", PartSub.ModuleNormal, SlotShowPosition.Bottom, new Vector2(-15f, -20f), 0f);
        PartSlot(model.transform, "SlotSkill", PartSub.ModuleSkill, SlotShowPosition.Bottom, new Vector2(15f, -20f), 0f);
        return model;
    }

    /// <summary>
    /// Laser and Railgun share this builder. Each gets a NormalShooterAA with one "FirePoint" child
    /// placed 10 units above the model's origin.
    /// </summary>
    static GameObject PartWeapon(string name)
    {
        GameObject model = PartModel(name);
        NormalShooterAA weapon = model.AddComponent<NormalShooterAA>();
        Transform point = Ui.Obj("FirePoint", model.transform).transform;
        point.localPosition = new Vector3(0f, 10f, 0f);
        // The fire point list is handed in through Ui.Set under the name "_firePoints" instead of
        // a direct assignment. The list holds just the one point.
        Ui.Set(weapon, "_firePoints", new List<Transform> { point });
        return model;
    }

    [Prefab("Model/Part/Laser")]
    static GameObject PartLaser() { return PartWeapon("Laser"); }

    [Prefab("Model/Part/Railgun")]
    static GameObject PartRailgun() { return PartWeapon("Railgun"); }

    [Prefab("Model/Part/ShieldGen1")]
    static GameObject PartShieldGen1()
    {
        // The shield generator is a plain part model plus a ShieldGen component.
        GameObject model = PartModel("ShieldGen1");
        model.AddComponent<ShieldGen>();
        return model;
    }

    /// <summary>
    /// The three armor plates share this builder and differ only in the sprite name.
    /// </summary>
    static GameObject PartArmor(string name)
    {
        GameObject model = PartModel(name);
        model.AddComponent<Armor>();
        return model;
    }

    [Prefab("Model/Part/ArmorPlateLeft")]
    static GameObject PartArmorLeft() { return PartArmor("ArmorPlateLeft"); }

    [Prefab("Model/Part/ArmorPlateRight")]
    static GameObject PartArmorRight() { return PartArmor("ArmorPlateRight"); }

    [Prefab("Model/Part/ArmorPlateBack")]
    static GameObject PartArmorBack() { return PartArmor("ArmorPlateBack"); }

    /// <summary>
    /// The repair module and the power cell get no behaviour component, only the sprite and Part
    /// from PartModel.
    /// </summary>
    [Prefab("Model/Part/RepairModule")]
    static GameObject PartRepairModule() { return PartModel("RepairModule"); }

    [Prefab("Model/Part/PowerCell")]
    static GameObject PartPowerCell() { return PartModel("PowerCell"); }

    /// <summary>A part's cell in a grid: icon, quality, state, level, and the delete mask.</summary>
    static GameObject PartGridButtonPrefab()
    {
        // This builder has no Prefab attribute. PartInfo calls it directly to get a grid button
        // inside each info card.
        GameObject go = Ui.Obj("PartGridButton", null);
        PartGridButton b = go.AddComponent<PartGridButton>();
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        b.imageQuality = Ui.Image("Quality", go.transform);
        b.imagePartIcon = Ui.Image("Icon", go.transform);
        b.imageType = Ui.Image("Type", go.transform);
        b.imageState = Ui.Image("State", go.transform);
        b.textLevel = Ui.Text("TextLevel", go.transform);
        b.imageDesign = Ui.Image("Design", go.transform);
        b.imageDeleteMask = Ui.Image("DeleteMask", go.transform);
        // The sprite array follows the order of the names, so index 0 is Empty and index 3 is
        // Delete. The drag button prefab loads only Empty and Delete, so there Delete is index 1.
        b.spriteState = States("GUI/PartState/", "Empty", "Installed", "Current", "Delete");
        return go;
    }

    /// <summary>
    /// Loads one sprite per name from path plus name, in the order given. Resources.Load gives null
    /// for a missing asset, so that slot stays null instead of failing. With no names the result is
    /// an empty array.
    /// </summary>
    static Sprite[] States(string path, params string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) sprites[i] = Resources.Load<Sprite>(path + names[i]);
        return sprites;
    }

    /// <summary>The info card of a part or design, with its operation buttons.</summary>
    static T PartInfo<T>(GameObject go) where T : PartInfoPanel
    {
        // The method is generic so that any PartInfoPanel subtype can be built on the same layout.
        // The CanvasGroup is added to the same object as the panel.
        T panel = go.AddComponent<T>();
        panel.canvasGroup = go.AddComponent<CanvasGroup>();
        // The text fields, icons and the attribute and skill lists all go under "Show", whose
        // object is kept as panelShowPanel. The grid button and the operation buttons are placed
        // directly under the card root instead.
        Transform show = Ui.Obj("Show", go.transform).transform;
        panel.panelShowPanel = show.gameObject;
        panel.textName = Ui.Text("TextName", show);
        panel.textPartType = Ui.Text("TextPartType", show);
        panel.textLevel = Ui.Text("TextLevel", show);
        panel.textPowerCost = Ui.Text("TextPowerCost", show);
        panel.textSellPrice = Ui.Text("TextSellPrice", show);
        panel.textLevelUpCost = Ui.Text("TextLevelUpCost", show);
        panel.textRemark = Ui.Text("TextRemark", show);
        panel.panelDesignIcon = Ui.Image("DesignIcon", show).gameObject;
        panel.panelStateInstall = Ui.Image("StateInstall", show).gameObject;
        // The grid button is built without a parent and then moved under the card. Passing false
        // to SetParent keeps its local layout values instead of its world position.
        panel.partGridButton = PartGridButtonPrefab().GetComponent<PartGridButton>();
        panel.partGridButton.transform.SetParent(go.transform, false);

        panel.panelAttributeList = Ui.Add<PartAttributeListPanel>("Attributes", show);
        panel.panelAttributeList.gameObject.AddComponent<VerticalLayoutGroup>();
        // The attribute and skill lists receive item prefabs, not items. Each prefab is built by
        // its own lambda: an attribute is a Text with a ContentSizeFitter, and a skill is an icon
        // with a Button, an image and a name.
        panel.panelAttributeList.prefabPartAttributeItem = Runtime.BuildAsset(() =>
        {
            Text item = Ui.Text("Attribute", null);
            item.gameObject.AddComponent<ContentSizeFitter>();
            return item.gameObject;
        });
        panel.panelSkillList = Ui.Add<PartSkillListPanel>("Skills", show);
        panel.panelSkillList.gameObject.AddComponent<VerticalLayoutGroup>();
        panel.panelSkillList.prefabSkillIcon = Runtime.BuildAsset(() =>
        {
            PartSkillIcon icon = Ui.Add<PartSkillIcon>("Skill", null);
            icon.gameObject.AddComponent<Button>();
            icon.imageIcon = Ui.Image("Icon", icon.transform);
            icon.textName = Ui.Text("TextName", icon.transform);
            return icon.gameObject;
        });
        // The operation button list hangs from the card root, outside "Show".
        panel.buttonList = Ui.Add<PartInfoOperButtonList>("Buttons", go.transform);
        panel.buttonList.prefabPartOperButton = Runtime.BuildAsset(() =>
        {
            PartInfoOperButton button = Ui.Add<PartInfoOperButton>("OperButton", null);
            button.imageIcon = Ui.Image("Icon", button.transform);
            button.textTitle = Ui.Text("TextTitle", button.transform);
            return button.gameObject;
        });
        return panel;
    }

    /// <summary>The part info popup of a screen; it hides itself until a part is clicked.</summary>
    static void PartInfoPopup(Transform parent)
    {
        // The popup window holds one PartInfoPanel, built on a "PartInfo" child of the window.
        PartInfoPopupWindow window = Ui.Add<PartInfoPopupWindow>("PartInfoPopupWindow", parent);
        window.panelPartInfo = PartInfo<PartInfoPanel>(Ui.Obj("PartInfo", window.transform));
    }
}
