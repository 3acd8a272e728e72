/*
 * Wraps a unit's visual. Awake adds an EffectNode child at the origin. New scales the model, tints
 * every SpriteColor below it, caches its SpriteAnim components and creates the faction's child
 * effects. PlayAnim and IsAnimPlaying act only on the first cached SpriteAnim.
 */
using UnityEngine;
using Define;
using Xft;

public class Model : MonoBehaviour {
    [HideInInspector]
    public Collider2D mainCollider;

    [HideInInspector]
    public Transform effectOnOffNode;

    public InfoModel infoModel;

    private SpriteAnim[] spriteAnims;

    [HideInInspector]
    public Color color;

    protected void Awake() {
        GameObject obj = new GameObject("EffectNode");
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        effectOnOffNode = obj.transform;
    }

    public void New(InfoModel infoModel, Color color, int faction, float scale, string skinName) {
        this.color = color;
        this.infoModel = infoModel;

        // This multiplies the current scale, so each call to New compounds it.
        transform.localScale *= scale;

        SpriteColor[] sprColors = GetComponentsInChildren<SpriteColor>();
        for (int i = 0; i < sprColors.Length; ++i) {
            sprColors[i].SetColor(color);
        }

        // PlayAnim and IsAnimPlaying read this cache, so New must run before either of them.
        spriteAnims = GetComponentsInChildren<SpriteAnim>();

        EffectManager.CreateChildrenEffect(gameObject, faction);
    }

    public void PlayAnim(string animName = "") {
        if (spriteAnims.Length > 0) {
            spriteAnims[0].PlayAnim(1);
        }
    }

    public bool IsAnimPlaying(string animName = "") {
        if (spriteAnims.Length > 0) {
            return spriteAnims[0].IsPlay();
        }

        return false;
    }

    public void Free() {
    }
}
