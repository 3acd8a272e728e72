// The battle's prefabs for skills and mission events: the summoned attacker's, the merchants' and
// the stone's models and the ion orb. Art is blank placeholders named after its path.
using UnityEngine;

static partial class Scenes
{
    /// <summary>The summoned attacker: a light unit drawn by a tk2d sprite, which it fades in.</summary>
    [Prefab("Model/Unit/Attacker1")]
    static GameObject Attacker1()
    {
        GameObject model = UnitModel<NormalShooterNA>("Attacker1", new Vector2(30f, 40f), false, new Vector2(0f, 20f));
        model.AddComponent<tk2dSprite>();
        return model;
    }

    [Prefab("Model/Unit/Merchant")]
    static GameObject Merchant() { return UnitModel<NormalShooterNA>("Merchant", new Vector2(40f, 60f), false); }

    /// <summary>The stone: its body and four stone points, turned a quarter apart.</summary>
    [Prefab("Model/Unit/Stone")]
    static GameObject Stone()
    {
        GameObject model = UnitModel<NormalShooterNA>("Stone", new Vector2(120f, 120f), false);
        for (int i = 0; i < 4; i++)
        {
            Transform point = Ui.Obj("StonePoint" + i, model.transform).transform;
            point.localEulerAngles = new Vector3(0f, 0f, i * 90f);
            point.localPosition = point.up * 60f;
        }
        return model;
    }

    [Prefab("Model/Bullet/Ion")]
    static GameObject ShotIon() { return ShotModel("Ion", 0f); }
}
