using UnityEngine;

/// <summary>
/// The parts a battle gave, one item each under this list.
/// </summary>
public class VS2BattleRewardPartList : MonoBehaviour
{
    public void Clear()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
