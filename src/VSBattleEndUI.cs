using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel that tells how the battle ended and opens its reward; its return goes back to the
/// fleet.
/// </summary>
public class VSBattleEndUI : MonoBehaviour
{
    public Text textResult;
    public VS2BattleRewardUI rewardUI;

    public void Show(bool win)
    {
        gameObject.SetActive(true);
        textResult.text = CibaLocalization.GetScene(win ? "BattleWin" : "BattleLose");
        rewardUI.gameObject.SetActive(true);
        rewardUI.ShowAndGetReward(VSSetting.missionSelect, !win);
    }

    public void OnClickReturn()
    {
        VSLoadingPanel.Load("VSFleet");
    }
}
