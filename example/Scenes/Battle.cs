// The battle scene: the camera, the two bases, the lanes with their drop areas, the battle's
// controller and its HUD; and the prefabs it makes: the units' and shots' models and the HUD's
// pieces. Art is blank placeholders named after its path.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Scenes.Build runs this when VSBattle opens, together with any other method marked with that
    /// name, in metadata order.
    /// </summary>
    [Scene("VSBattle")]
    static void Battle()
    {
        // The project's physics settings: each side's shots touch only the other side's units.
        for (int a = 8; a <= 11; a++)
            for (int b = a; b <= 11; b++)
                Physics2D.IgnoreLayerCollision(a, b, !(a == 9 && b == 10 || a == 8 && b == 11));

        // The camera must keep the name "Main Camera": BattleFx, called at the end of this method,
        // finds it by that name.
        Ui.Add<Camera>("Main Camera", null).gameObject.AddComponent<tk2dCamera>();
        VS2BattleMain main = Ui.Add<VS2BattleMain>("BattleMain", null);
        // Hull 0 and hull 1 fill the controller's two base slots.
        main.unitBase[0] = HullObj("BaseHull0");
        main.unitBase[1] = HullObj("BaseHull1");

        Transform lanes = Ui.Obj("Lanes", null).transform;
        VS2ChannelArea[] areas = new VS2ChannelArea[3];
        // Three lanes, each placed at the x that VSConst.battleVSmoveChannelPosX holds for its
        // index, 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            GameObject lane = SpriteObj("Lane" + i, lanes, "GUI/Battle/Lane");
            lane.transform.position = new Vector3(VSConst.battleVSmoveChannelPosX[i], 0f, 0f);
            GameObject area = SpriteObj("Area", lane.transform, "GUI/Battle/LaneArea");
            area.layer = LayerManager.channelLayer;
            // The box is 400 wide and twice battleVSBasePosY high, so, centred on the area, it
            // reaches battleVSBasePosY above and below it.
            area.AddComponent<BoxCollider2D>().size = new Vector2(400f, 2 * VSConst.battleVSBasePosY);
            areas[i] = area.AddComponent<VS2ChannelArea>();
            // spriteArea reuses the renderer that SpriteObj added rather than a new one.
            areas[i].spriteArea = area.GetComponent<SpriteRenderer>();
        }

        // The HUD root is the Canvas, which also carries VS2BattlePlayUI; the controller reaches
        // it through uiPlay.
        Transform canvas = Ui.Obj("Canvas", null).transform;
        VS2BattlePlayUI ui = canvas.gameObject.AddComponent<VS2BattlePlayUI>();
        main.uiPlay = ui;
        ui.imageMyHpBarShadow = Ui.Image("MyHpBarShadow", canvas);
        ui.imageMyHpBar = Ui.Image("MyHpBar", canvas);
        ui.imageEnemyHpBarShadow = Ui.Image("EnemyHpBarShadow", canvas);
        ui.imageEnemyHpBar = Ui.Image("EnemyHpBar", canvas);
        ui.textTime = Ui.Text("TextTime", canvas);
        ui.textQuestInfo = Ui.Text("TextQuestInfo", canvas);
        ui.textAnalysis = Ui.Text("TextAnalysis", canvas);
        // The analysis text starts hidden.
        ui.textAnalysis.gameObject.SetActive(false);
        Transform units = Ui.Obj("UnitButtons", canvas).transform;
        ui.buttonUnits = new VS2BattleUnitButton[5];
        // Five unit buttons, Unit0 to Unit4, sit under UnitButtons.
        for (int i = 0; i < ui.buttonUnits.Length; i++) ui.buttonUnits[i] = UnitButton("Unit" + i, units);
        ui.buttonSkill = SkillButton(canvas);
        // The HUD gets the same three lane areas built above.
        ui.channelAreas = areas;
        ui.battleEndUI = Ui.Add<VSBattleEndUI>("BattleEnd", canvas);
        ui.battleEndUI.textResult = Ui.Text("TextResult", ui.battleEndUI.transform);
        // The end panel is hidden before BattleFx adds its reward screen to it.
        ui.battleEndUI.gameObject.SetActive(false);
        // BattleFx comes last, since it finds the camera by name and needs the end panel and its
        // Canvas parent in place.
        BattleFx(ui.battleEndUI);
    }

    /// <summary>
    /// A base hull is a root object with a trigger box 1500 by 200 and a BaseHull.
    /// </summary>
    static BaseHull HullObj(string name)
    {
        GameObject hull = Ui.Obj(name, null);
        BoxCollider2D box = hull.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1500f, 200f);
        box.isTrigger = true;
        return hull.AddComponent<BaseHull>();
    }

    /// <summary>
    /// A named object whose SpriteRenderer shows the sprite loaded from the given Resources path; a
    /// null parent makes it a root.
    /// </summary>
    static GameObject SpriteObj(string name, Transform parent, string sprite)
    {
        GameObject g = Ui.Obj(name, parent);
        g.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprite);
        return g;
    }

    static VS2BattleUnitButton UnitButton(string name, Transform parent)
    {
        VS2BattleUnitButton b = Ui.Add<VS2BattleUnitButton>(name, parent);
        // The frame image sits on the button object itself; the icon, points and texts are its
        // children.
        b.imageFrame = b.gameObject.AddComponent<Image>();
        b.imageIcon = Ui.Image("Icon", b.transform);
        Transform points = Ui.Obj("Points", b.transform).transform;
        // Eight point images, P0 to P7 under Points, all with the same point sprite.
        b.imagePoints = new Image[8];
        for (int i = 0; i < b.imagePoints.Length; i++)
        {
            b.imagePoints[i] = Ui.Image("P" + i, points);
            b.imagePoints[i].sprite = Resources.Load<Sprite>("GUI/Battle/Point");
        }
        // Three frame sprites, one per state named in the field, are handed to the button.
        b.spriteNormal = Resources.Load<Sprite>("GUI/Battle/UnitFrameNormal");
        b.spriteNoPoint = Resources.Load<Sprite>("GUI/Battle/UnitFrameNoPoint");
        b.spriteDragging = Resources.Load<Sprite>("GUI/Battle/UnitFrameDragging");
        b.textBuildSkillPoint = Ui.Text("TextSkillPoint", b.transform);
        b.textBuildCount = Ui.Text("TextCount", b.transform);
        return b;
    }

    static VS2BattleSkillButton SkillButton(Transform parent)
    {
        VS2BattleSkillButton b = Ui.Add<VS2BattleSkillButton>("Skill", parent);
        b.imageFrame = b.gameObject.AddComponent<Image>();
        b.imageIcon = Ui.Image("Icon", b.transform);
        b.imageCDMask = Ui.Image("CDMask", b.transform);
        b.spriteNormal = Resources.Load<Sprite>("GUI/Battle/SkillFrameNormal");
        b.spriteNoPoint = Resources.Load<Sprite>("GUI/Battle/SkillFrameNoPoint");
        b.spriteDragging = Resources.Load<Sprite>("GUI/Battle/SkillFrameDragging");
        b.textSkillPoint = Ui.Text("TextSkillPoint", b.transform);
        // The skill points: a grid with one point a skill point, the count, and the recovery bar.
        Transform grid = Ui.Add<VS2BattleSkillPointGrid>("SkillPointGrid", parent).transform;
        // The grid gets a single Point image; it, the two point texts and the hp bar button are
        // children of the parent, not of the skill button, so their paths start at Canvas, as in
        // Canvas/ShowHpBar.
        Ui.Image("Point", grid).sprite = Resources.Load<Sprite>("GUI/Battle/SkillPoint");
        Ui.Add<VS2BattleSkillPointText>("TextSkillPoints", parent).gameObject.AddComponent<Text>();
        Ui.Add<VS2BattleSkillPointRecoverText>("TextSkillRecover", parent).gameObject.AddComponent<Text>();
        // The hp bar button is given no click target here; VS2BattleShowHpBarButton goes on the
        // same object.
        Button hpBar = Ui.Button("ShowHpBar", parent, null, null);
        hpBar.gameObject.AddComponent<VS2BattleShowHpBarButton>();
        Ui.Image("Image", hpBar.transform);
        Ui.Text("Text", hpBar.transform).text = "HP";
        return b;
    }

    [Prefab("Misc/UnitBuildCount")]
    static GameObject UnitBuildCount()
    {
        // A root object that holds only a TextMesh.
        return Ui.Add<TextMesh>("UnitBuildCount", null).gameObject;
    }

    [Prefab("Misc/SkillCastShow")]
    static GameObject SkillCastShow()
    {
        // The cast show is a sprite with its range sprite as a child.
        GameObject show = SpriteObj("SkillCastShow", null, "GUI/Battle/SkillCastShow");
        SpriteObj("Range", show.transform, "GUI/Battle/SkillCastRange");
        return show;
    }

    /// <summary>A unit's model: its hull sprite and body, and its weapon with fire points at the
    /// given offsets; a shielded one carries a shield generator.</summary>
    static GameObject UnitModel<TWeapon>(string name, Vector2 size, bool shield, params Vector2[] firePoints) where TWeapon : Weapon
    {
        // The sprite path repeats the prefab path: Model/Unit/ plus the name.
        GameObject model = SpriteObj(name, null, "Model/Unit/" + name);
        model.AddComponent<SpriteColor>();
        model.AddComponent<BoxCollider2D>().size = size;
        if (shield) model.AddComponent<ShieldGen>();
        // Without fire points no Weapon child is made, and the weapon type goes unused.
        if (firePoints.Length == 0) return model;
        TWeapon weapon = Ui.Add<TWeapon>("Weapon", model.transform);
        List<Transform> points = new List<Transform>();
        foreach (Vector2 p in firePoints)
        {
            // Points are named by index, FirePoint0, FirePoint1 and so on, and placed at the given
            // local offsets under the weapon.
            Transform point = Ui.Obj("FirePoint" + points.Count, weapon.transform).transform;
            point.localPosition = p;
            points.Add(point);
        }
        // The list is stored into the weapon by the field name "_firePoints", so that name must
        // match the weapon's field.
        Ui.Set(weapon, "_firePoints", points);
        return model;
    }

    /// <summary>
    /// Light1 has a 30 by 40 body, no shield, and two fire points at (-8, 20) and (8, 20).
    /// </summary>
    [Prefab("Model/Unit/Light1")]
    static GameObject Light1() { return UnitModel<NormalShooterNA>("Light1", new Vector2(30f, 40f), false, new Vector2(-8f, 20f), new Vector2(8f, 20f)); }

    [Prefab("Model/Unit/Middle1")]
    static GameObject Middle1() { return UnitModel<NormalShooterAA>("Middle1", new Vector2(50f, 60f), true, new Vector2(0f, 25f)); }

    [Prefab("Model/Unit/Missile1")]
    static GameObject Missile1() { return UnitModel<MultiShooterTogether>("Missile1", new Vector2(50f, 60f), false, new Vector2(0f, 25f)); }

    [Prefab("Model/Unit/Heavy1")]
    static GameObject Heavy1() { return UnitModel<LanceShooterAA>("Heavy1", new Vector2(80f, 100f), true, new Vector2(0f, 45f)); }

    [Prefab("Model/Unit/Heavy2")]
    static GameObject Heavy2() { return UnitModel<FlameShooterSuperAR>("Heavy2", new Vector2(80f, 100f), false, new Vector2(0f, 50f)); }

    /// <summary>
    /// The base model names a weapon type but passes no fire points, so it gets no Weapon child.
    /// </summary>
    [Prefab("Model/Unit/Base")]
    static GameObject BaseModel() { return UnitModel<NormalShooterAA>("Base", new Vector2(400f, 150f), false); }

    [Prefab("Model/Unit/Turret")]
    static GameObject Turret() { return UnitModel<NormalShooterAA>("Turret", new Vector2(60f, 60f), true, new Vector2(-10f, 30f), new Vector2(10f, 30f)); }

    /// <summary>A shot's model: its sprite, and a body that touches units when it has a radius.</summary>
    static GameObject ShotModel(string name, float radius)
    {
        GameObject model = SpriteObj(name, null, "Model/Bullet/" + name);
        model.AddComponent<SpriteColor>();
        // Only shots with a radius get a circle collider and a rigidbody; AOE, Flamer and Ion pass
        // 0 and are sprites only.
        if (radius > 0f)
        {
            model.AddComponent<CircleCollider2D>().radius = radius;
            model.AddComponent<Rigidbody2D>();
        }
        return model;
    }

    [Prefab("Model/Bullet/Bullet")]
    static GameObject ShotBullet() { return ShotModel("Bullet", 5f); }

    [Prefab("Model/Bullet/Missile")]
    static GameObject ShotMissile()
    {
        // The missile has radius 8 and a flame under it.
        GameObject missile = ShotModel("Missile", 8f);
        MissileFlame(missile);
        return missile;
    }

    [Prefab("Model/Bullet/AOE")]
    static GameObject ShotAOE() { return ShotModel("AOE", 0f); }

    [Prefab("Model/Bullet/Flamer")]
    static GameObject ShotFlamer() { return ShotModel("Flamer", 0f); }

    [Prefab("Model/Bullet/Lance")]
    static GameObject ShotLance()
    {
        // The lance has no sprite, only a mesh filter and renderer, which Host's show prints as
        // "mesh".
        GameObject model = Ui.Obj("Lance", null);
        model.AddComponent<MeshFilter>();
        model.AddComponent<MeshRenderer>();
        return model;
    }
}
