using System;
using UnityEngine;

/// <summary>
/// The parts a battle gave, one grid button each under this list.
/// </summary>
public class VS2BattleRewardPartList : MonoBehaviour
{
    public GameObject prefabPartGridButton;

    public void Clear()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void Add(PartData data, Action<PartGridButton> onClick)
    {
        GameObject go = Instantiate(prefabPartGridButton);
        go.transform.SetParent(transform, false);
        go.GetComponent<PartGridButton>().ShowNoState(data, onClick);
    }
}
