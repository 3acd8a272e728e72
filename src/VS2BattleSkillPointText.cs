/*
 * Shows the local player's current skill points as text each frame once the building exists.
 */
using UnityEngine;
using UnityEngine.UI;

class VS2BattleSkillPointText : MonoBehaviour
{
    bool start = false;

    void Update()
    {
        if (VS2BattleMain.instance.player0Building != null)
        {
            GetComponent<Text>().text = VS2BattleMain.instance.player0Building.skillPoint.ToString();
        }
    }
}
