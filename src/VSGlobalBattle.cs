/*
 * Holds static greed bonuses: a money amount that scales with level and a base probability that
 * tech can raise.
 */
using UnityEngine;



class VSGlobalBattle
{
    public static int greedTechMoneyAdd = 0;
    public static float greedTechProbAdd = 0;


    public static int GetGreedMoney(int level)
    {
        // Grows by 0.1 per level and is truncated, so with no tech bonus level 1 gives 3, level 10
        // still gives 3, and level 11 gives 4.
        int money = (int)(3 + greedTechMoneyAdd + 0.1f * (level - 1));
        return money;
    }


    /// <summary>
    /// Between 0-100.
    /// </summary>
    /// <param name="techAdd"></param>
    /// <returns></returns>
    public static float GetGreedProb(bool techAdd)
    {
        float prob = 7;
        if (techAdd)
        {
            prob += greedTechProbAdd;
        }
        return prob;
    }

    #region Apply Technology
    public static void ApplyTech()
    {
    }
    #endregion

}
