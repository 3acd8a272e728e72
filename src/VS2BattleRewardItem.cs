using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the battle's reward: how much money, bill, product points, part fragments or
/// blueprints it gave, twice as much once the reward is doubled.
/// </summary>
public class VS2BattleRewardItem : MonoBehaviour
{
    public enum RewardType
    {
        Money,
        Bill,
        ProductPoint,
        PartFragment,
        Blueprint,
    }

    public RewardType type;
    public Text textCount;

    VS2BattleRewardUI _ui;

    public void Init(VS2BattleRewardUI ui)
    {
        _ui = ui;
    }

    int _Count()
    {
        var main = VS2BattleMain.instance;
        int count = 0;
        switch (type)
        {
            case RewardType.Money:
                return main.passMoney + main.moneyBattleGet;
            case RewardType.Bill:
                return main.billBattleGet;
            case RewardType.ProductPoint:
                return main.productPointBattleGet;
            case RewardType.PartFragment:
                for (int i = 0; i < _ui.partFragmentDetail.Length; i++)
                {
                    count += _ui.partFragmentDetail[i];
                }
                return count;
            default:
                for (int i = 0; i < _ui.bpInfoList.Count; i++)
                {
                    count += _ui.bpInfoList[i].count;
                }
                return count;
        }
    }

    public void Show(bool doubled)
    {
        textCount.text = (doubled ? _Count() * 2 : _Count()).ToString();
    }
}
