using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of prefabs kept for reuse: Get hands out a freed copy or makes one, named as its prefab;
/// Free puts a copy away, hidden and detached.
/// </summary>
public class CibaGameObjectPool
{
    static Dictionary<string, List<GameObject>> _free = new Dictionary<string, List<GameObject>>();

    public static GameObject Get(GameObject prefab)
    {
        List<GameObject> list;
        if (_free.TryGetValue(prefab.name, out list))
        {
            list.RemoveAll(g => g == null);
            if (list.Count > 0)
            {
                GameObject one = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                one.SetActive(true);
                return one;
            }
        }
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }

    public static void Free(GameObject go)
    {
        List<GameObject> list;
        if (!_free.TryGetValue(go.name, out list))
        {
            list = new List<GameObject>();
            _free.Add(go.name, list);
        }
        go.SetActive(false);
        go.transform.SetParent(null);
        list.Add(go);
    }
}
