using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the effects a model carries, and places one-time effects (hits, explosions) from their
/// prefabs under Effect/. A one-time effect frees itself when it has played and waits, hidden, in
/// its prefab's pool for the next one. A name with no prefab shows nothing.
/// </summary>
public class EffectManager
{
    static Dictionary<string, LinkedList<GameObject>> _pools = new Dictionary<string, LinkedList<GameObject>>();

    public static void CreateChildrenEffect(GameObject go, int faction)
    {
        foreach (Effect effect in go.GetComponentsInChildren<Effect>(true))
        {
            effect.Play(Common.factions[faction].mainColor);
        }
    }

    static GameObject _Create(string path, Vector3 pos, Transform parent)
    {
        // Named like its prefab, "Explode.Small" for Effect/Explode/Small: its pool's key.
        string name = path.Replace('/', '.');
        LinkedList<GameObject> pool;
        if (_pools.TryGetValue(name, out pool))
        {
            // Objects of a scene that has closed are gone; they are dropped.
            while (pool.Count > 0)
            {
                GameObject go = pool.First.Value;
                pool.RemoveFirst();
                if (go != null)
                {
                    go.transform.SetParent(parent, false);
                    go.transform.position = pos;
                    go.SetActive(true);
                    return go;
                }
            }
        }
        GameObject prefab = Resources.Load<GameObject>("Effect/" + path);
        if (prefab == null)
        {
            return null;
        }
        GameObject created = Object.Instantiate(prefab, pos, Quaternion.identity, parent);
        created.name = name;
        return created;
    }

    /// <summary>
    /// Hides a played effect and keeps it for its prefab's next use.
    /// </summary>
    public static void Free(GameObject go)
    {
        go.SetActive(false);
        LinkedList<GameObject> pool;
        if (!_pools.TryGetValue(go.name, out pool))
        {
            pool = new LinkedList<GameObject>();
            _pools.Add(go.name, pool);
        }
        pool.AddLast(go);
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
