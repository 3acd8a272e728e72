/*
 * Shows the money an item needs next: the level-up cost for fleet items and the research unlock
 * cost for items outside the fleet. Either cost turns red when it exceeds the account's money. An
 * optional separate label Text is retitled to match, and the optional icon is hidden for empty
 * sources and at the level cap.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_LevelUpCostText : MonoBehaviour {
    public bool showLabel;
    public Text textLabel;
    public GameObject iconLabel;
    private Text textValue;
    void Awake()
    {
        textValue = GetComponent<Text>();
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            textValue.text = string.Empty;
            if (iconLabel != null)
            {
                iconLabel.SetActive(false);
            }
        }
        else if (source.isInFleet)
        {
            // Level 30 acts as the cap: at a levelBase of 30 or more, the max-level text replaces
            // the cost and the label Text is left as it was.
            if (source.levelBase >= 30)
            {
                if (iconLabel != null)
                {
                    iconLabel.SetActive(false);
                }
                textValue.text = CibaLocalization.GetUI("MaxLevelLimit");
                return;
            }
            if (textLabel != null)
            {
                textLabel.text = CibaLocalization.GetUI("LevelUpCost");
            }
            int cost = source.levelUpMoneyCost;
            // A cost at or below the current money keeps its normal color; for example, a cost of
            // 500 with 400 money is wrapped in red.
            string text = (cost <= VSWorldData.account.money) ? CibaLocalization.Format("MoneyText", cost) : ("<color=#FF0000FF>" + CibaLocalization.Format("MoneyText", cost) + "</color>");
            if (showLabel)
            {
                textValue.text = CibaLocalization.GetUI("LevelUpCost") + " " + text;
            }
            else
            {
                textValue.text = text;
            }
            if (iconLabel != null)
            {
                iconLabel.SetActive(true);
            }
            return;
        }
        else
        {
            if (textLabel != null)
            {
                textLabel.text = CibaLocalization.GetUI("UnlockCostMoney");
            }
            // The unlock cost comes from the research condition for the source name, not from the
            // source itself.
            VSResearchCondition researchCondition = VSWorldData.reserach.GetResearchCondition(source.name);
            int cost = researchCondition.cost;
            string text2 =
                (cost <= VSWorldData.account.money)
                    ? CibaLocalization.Format("MoneyText", cost)
                    : ("<color=#FF0000FF>" + CibaLocalization.Format("MoneyText", cost) + "</color>");
            if (showLabel)
            {
                textValue.text = CibaLocalization.GetUI("UnlockCostMoney") + " " + text2;
            }
            else
            {
                textValue.text = text2;
            }
            if (iconLabel != null)
            {
                iconLabel.SetActive(true);
            }
        }
    }
}
