using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of prefabs kept for reuse: Get hands out a free copy, or a new one named like its
/// prefab, and Free puts one back, inactive and out of the scene.
/// </summary>
public class CibaGameObjectPool
{
    static Dictionary<GameObject, Stack<GameObject>> _free = new Dictionary<GameObject, Stack<GameObject>>();
    static Dictionary<GameObject, GameObject> _prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Get(GameObject prefab)
    {
        Stack<GameObject> free;
        if (_free.TryGetValue(prefab, out free))
        {
            while (free.Count > 0)
            {
                GameObject go = free.Pop();
                if (go != null)
                {
                    go.SetActive(true);
                    return go;
                }
            }
        }
        GameObject copy = Object.Instantiate(prefab);
        copy.name = prefab.name;
        _prefabOf[copy] = prefab;
        return copy;
    }

    /// <summary>
    /// An object the pool did not hand out is destroyed.
    /// </summary>
    public static void Free(GameObject go)
    {
        GameObject prefab;
        if (!_prefabOf.TryGetValue(go, out prefab))
        {
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(null, false);
        Stack<GameObject> free;
        if (!_free.TryGetValue(prefab, out free))
        {
            free = new Stack<GameObject>();
            _free.Add(prefab, free);
        }
        free.Push(go);
    }
}
