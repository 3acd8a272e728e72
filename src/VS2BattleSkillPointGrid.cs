/*
 * Keeps one visible child per skill point of the local player's building, cloning the first child
 * when more are needed and hiding any extras.
 */
using UnityEngine;
using UnityEngine.UI;

class VS2BattleSkillPointGrid : MonoBehaviour
{
    int curCount = 1;
	void Update ()
	{
        // This runs only when the count changes, and curCount starts at 1. Going from 1 to 3 with
        // one child clones two and activates all three; dropping back to 1 then hides children 1
        // and 2.
        if (VS2BattleMain.instance.player0Building != null && VS2BattleMain.instance.player0Building.skillPoint != curCount)
        {
            int i = 0;
            while (transform.childCount < VS2BattleMain.instance.player0Building.skillPoint)
            {
                GameObject item = GameObject.Instantiate<GameObject>(transform.GetChild(0).gameObject);
                item.transform.SetParent(transform);
            }
            for (; i < VS2BattleMain.instance.player0Building.skillPoint; i++)
            {
                if (!transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            for (; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            curCount = VS2BattleMain.instance.player0Building.skillPoint;
        }
    }
}
