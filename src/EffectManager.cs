using UnityEngine;

/// <summary>
/// Starts the effects a model carries, and places one-time effects (hits, explosions) from their
/// prefabs under Effect/, which remove themselves after a second. A name with no prefab shows
/// nothing.
/// </summary>
public class EffectManager
{
    const float effectTime = 1f;

    public static void CreateChildrenEffect(GameObject go, int faction)
    {
        foreach (Effect effect in go.GetComponentsInChildren<Effect>(true))
        {
            effect.Play(Common.factions[faction].mainColor);
        }
    }

    static GameObject _Create(string path, Vector3 pos, Transform parent)
    {
        GameObject prefab = Resources.Load<GameObject>("Effect/" + path);
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(prefab, pos, Quaternion.identity, parent);
        Object.Destroy(go, effectTime);
        return go;
    }

    public static void CreateHitEffect(string name, int faction, Vector3 pos)
    {
        GameObject go = _Create("Hit/" + name, pos, null);
        if (go != null)
        {
            CreateChildrenEffect(go, faction);
        }
    }

    public static void CreateEffect(string type, string size, Color color, Style style, Vector3 pos, Transform parent)
    {
        GameObject go = _Create(type + "/" + size, pos, parent);
        if (go != null)
        {
            foreach (Effect effect in go.GetComponentsInChildren<Effect>(true))
            {
                effect.Play(color);
            }
        }
    }
}
