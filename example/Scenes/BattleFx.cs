// The battle scene's camera fit and shake, its end panel's reward screen, and the prefabs of the
// units' hp bars and of the one-time effects (hits and explosions). Art is blank placeholders
// named after its path.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>Called at the end of Battle, once the camera and the end panel stand.</summary>
    static void BattleFx(VSBattleEndUI end)
    {
        // The camera is found by name, so Battle must have built "Main Camera" before calling
        // this.
        GameObject cam = GameObject.Find("Main Camera");
        cam.AddComponent<BattleCamera>();
        // The fit component is kept so the background camera can be pointed at it below.
        VSBattleCameraAdjust adjust = cam.AddComponent<VSBattleCameraAdjust>();
        cam.AddComponent<ShakeCamera>();
        // The starfield's camera takes the main camera's fit.
        GameObject back = Ui.Obj("Background Camera", null);
        // The background camera is a separate root with its own Camera and tk2d camera.
        back.AddComponent<Camera>();
        back.AddComponent<tk2dCamera>();
        back.AddComponent<VSBattleCameraAdjustFollower>().main = adjust;

        // The end panel's parent is the Canvas, which gets the scaler.
        end.transform.parent.gameObject.AddComponent<CanvasScaler>();
        end.gameObject.AddComponent<CibaScreenAdjust>();
        // The return button calls the end panel's OnClickReturn; its label is then placed under it
        // by looking up the name ButtonReturn.
        Ui.Button("ButtonReturn", end.transform, end, "OnClickReturn");
        Ui.Text("Text", end.transform.Find("ButtonReturn")).text = "Return";

        VS2BattleRewardUI reward = Ui.Add<VS2BattleRewardUI>("Reward", end.transform);
        end.rewardUI = reward;
        reward.textRewardTitle = Ui.Text("TextTitle", reward.transform);
        reward.chest = Ui.Obj("Chest", reward.transform).transform;
        // The chest shows its icon; its double and double-got marks start hidden.
        RewardImage("Icon", reward.chest, "GUI/Reward/Chest", true);
        RewardImage("Double", reward.chest, "GUI/Reward/ChestDouble", false);
        RewardImage("DoubleGot", reward.chest, "GUI/Reward/ChestDoubleGot", false);
        // The video button has no click target here; its frame, icons and both texts are its
        // children.
        reward.buttonRewardVideo = Ui.Button("ButtonVideo", reward.transform, null, null);
        Transform video = reward.buttonRewardVideo.transform;
        RewardImage("Frame", video, "GUI/Reward/VideoFrame", true);
        Ui.Text("Text", video).text = "Double reward";
        RewardImage("IconVideo", video, "GUI/Reward/Video", true);
        Ui.Text("TextGot", video).text = "Doubled";
        RewardImage("IconDouble", video, "GUI/Reward/Double", true);
        reward.panelRewardList = Ui.Obj("PanelRewardList", reward.transform);
        // One reward item per RewardType value, named after it and given its icon from GUI/Reward/
        // plus that name, so a new value gets an item with no change here.
        foreach (VS2BattleRewardItem.RewardType type in System.Enum.GetValues(typeof(VS2BattleRewardItem.RewardType)))
        {
            VS2BattleRewardItem item = Ui.Add<VS2BattleRewardItem>(type.ToString(), reward.panelRewardList.transform);
            item.type = type;
            RewardImage("Icon", item.transform, "GUI/Reward/" + type, true);
            item.textCount = Ui.Text("TextCount", item.transform);
        }
        reward.partList = Ui.Add<VS2BattleRewardPartList>("PartList", reward.transform);
        // The part list's button prefab is built once, here.
        reward.partList.prefabPartGridButton = Runtime.BuildAsset(PartGridButtonPrefab);
        // The reward screen starts hidden, inside the end panel that Battle has already hidden.
        reward.gameObject.SetActive(false);
    }

    /// <summary>
    /// An image with a sprite from a Resources path, shown or hidden from the start.
    /// </summary>
    static void RewardImage(string name, Transform parent, string sprite, bool active)
    {
        Image image = Ui.Image(name, parent);
        image.sprite = Resources.Load<Sprite>(sprite);
        image.gameObject.SetActive(active);
    }

    /// <summary>
    /// A bar is a sprite from GUI/Battle/ plus its name, sized by local scale: the hp bar 100 by 8,
    /// the shield and armour bars 100 by 6, the icons 1.
    /// </summary>
    static SpriteRenderer Bar(string name, Transform parent, Vector3 scale)
    {
        SpriteRenderer bar = SpriteObj(name, parent, "GUI/Battle/" + name).GetComponent<SpriteRenderer>();
        bar.transform.localScale = scale;
        return bar;
    }

    [Prefab("Misc/UnitHpBar")]
    static GameObject UnitHpBar()
    {
        UnitHpBarAdv bar = Ui.Add<UnitHpBarAdv>("UnitHpBar", null);
        bar.panel = Ui.Obj("Panel", bar.transform);
        bar.iconHp = Bar("IconHp", bar.panel.transform, Vector3.one);
        bar.barHp = Bar("BarHp", bar.panel.transform, new Vector3(100f, 8f, 1f));
        bar.iconShield = Bar("IconShield", bar.panel.transform, Vector3.one);
        bar.barShield = Bar("BarShield", bar.panel.transform, new Vector3(100f, 6f, 1f));
        // The armour icon and bar sit in their own PanelArmor under Panel.
        bar.panelArmor = Ui.Obj("PanelArmor", bar.panel.transform);
        bar.iconArmor = Bar("IconArmor", bar.panelArmor.transform, Vector3.one);
        bar.barArmorSimple = Bar("BarArmor", bar.panelArmor.transform, new Vector3(100f, 6f, 1f));
        // The four state colours: green, red, grey and blue.
        bar.normalColor = new Color(0.3f, 1f, 0.3f);
        bar.riskColor = new Color(1f, 0.3f, 0.3f);
        bar.disableColor = new Color(0.5f, 0.5f, 0.5f);
        bar.recoveryColor = new Color(0.3f, 0.6f, 1f);
        return bar.gameObject;
    }

    /// <summary>An explosion: particles that live a second; a large one shakes the camera and
    /// colours its sparks.</summary>
    static GameObject Explode(string size, bool large)
    {
        // Every explosion has a particle system on its root.
        GameObject root = Ui.Obj("Explode" + size, null);
        root.AddComponent<ParticleSystem>();
        if (!large)
        {
            root.AddComponent<ExplodePSEffect>();
            return root;
        }
        // A large one gets shakeLevel 1 and a Sparks child whose whiteLerpWhenUseFactionColor is
        // 0.5.
        root.AddComponent<ExplodePS2Effect>().shakeLevel = 1;
        Ui.Add<ParticleSystem>("Sparks", root.transform).gameObject.AddComponent<OneTimePS>().whiteLerpWhenUseFactionColor = 0.5f;
        return root;
    }

    /// <summary>
    /// Small and Building are the small kind, Large and VeryLarge the large.
    /// </summary>
    [Prefab("Effect/Explode/Small")]
    static GameObject ExplodeSmall() { return Explode("Small", false); }

    [Prefab("Effect/Explode/Building")]
    static GameObject ExplodeBuilding() { return Explode("Building", false); }

    [Prefab("Effect/Explode/Large")]
    static GameObject ExplodeLarge() { return Explode("Large", true); }

    [Prefab("Effect/Explode/VeryLarge")]
    static GameObject ExplodeVeryLarge() { return Explode("VeryLarge", true); }

    /// <summary>
    /// A hit sprite from Effect/Hit/ plus its name, with the given onAlpha, onDuration 0.05 and
    /// stayDuration 0.1.
    /// </summary>
    static SpriteGlowOneTime Glow(string name, Transform parent, float onAlpha)
    {
        SpriteGlowOneTime glow = SpriteObj(name, parent, "Effect/Hit/" + name).AddComponent<SpriteGlowOneTime>();
        glow.onAlpha = onAlpha;
        glow.onDuration = 0.05f;
        glow.stayDuration = 0.1f;
        return glow;
    }

    /// <summary>A hit: its core and glow flash once in the shooter's colour.</summary>
    static GameObject Hit(string name)
    {
        Hit2Effect hit = Ui.Add<Hit2Effect>("Hit" + name, null);
        // The core uses alpha 1, the glow 0.5.
        hit.core = Glow("Core", hit.transform, 1f);
        hit.glow = Glow("Glow", hit.transform, 0.5f);
        // The effect is set to take the faction colour.
        hit.useFactionColor = true;
        return hit.gameObject;
    }

    [Prefab("Effect/Hit/Small")]
    static GameObject HitSmall() { return Hit("Small"); }

    [Prefab("Effect/Hit/Middle")]
    static GameObject HitMiddle() { return Hit("Middle"); }

    [Prefab("Effect/Hit/Lance")]
    static GameObject HitLance() { return Hit("Lance"); }

    /// <summary>A missile's engine flame: its core grows in, then pulses.</summary>
    static void MissileFlame(GameObject missile)
    {
        Flame2Effect flame = Ui.Add<Flame2Effect>("Flame", missile.transform);
        // The flame sits 12 units below the missile's origin, in the missile's local space.
        flame.transform.localPosition = new Vector3(0f, -12f, 0f);
        flame.spriteCore = SpriteObj("Core", flame.transform, "Effect/Flame/Core").GetComponent<SpriteRenderer>();
        flame.spriteGlow = SpriteObj("Glow", flame.transform, "Effect/Flame/Glow").GetComponent<SpriteRenderer>();
    }
}
