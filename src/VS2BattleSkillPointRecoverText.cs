/*
 * Draws the local player's total skill point recovery speed as a row of "|" marks, rebuilt every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

class VS2BattleSkillPointRecoverText : MonoBehaviour
{
    void Update()
    {
        float recover = VS2BattleMain.instance.player0Building.skillRecoverSpeed + VS2BattleMain.instance.player0Building.techSkillRecoverSpeedAdd;
        float add = VS2BattleMain.instance.player0Building.captureSkillRecoverSpeedAdd + VS2BattleMain.instance.player0Building.buffSkillRecoverSpeedAdd;
        // The four rates add up, and each 1/36 makes one mark, so a total of 0.5 gives 18 marks
        // with fractions dropped.
        int lineCount = (int)((recover + add) / 1.0f * 36);
        string str = string.Empty;
        for (int i = 0; i < lineCount; i++)
        {
            str += "|";
        }
        GetComponent<Text>().text = str;
    }
}
