/*
 * Rolls a battle's rewards from the counters on VS2BattleMain, credits them to the saved account,
 * fragment and blueprint stores, and drives the reward screen. ShowAndGetReward fills
 * partFragmentDetail and bpInfoList and credits them through _AddRewardToAccount. It then sets the
 * title and chest, and opens the battle chest either after an achievement dialog or after a short
 * delay. When a double reward is on offer, the video button leads through GetReward to a chest
 * dialog. That dialog's callback, _UpdateRewardState, credits the same rolled totals a second
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class VS2BattleRewardUI : MonoBehaviour
{
    public Button buttonRewardVideo;
    public Transform chest;
    public Text textRewardTitle;

    public VS2BattleRewardPartList partList;
    public GameObject panelRewardList;

    /// <summary>
    /// Set by _UpdateRewardState; once true, GetReward returns at once, so the second crediting can
    /// happen only once.
    /// </summary>
    bool _rewardGot;
    bool _hasChest;
    bool _hasDoubleReward;
    int _missionId;

    [HideInInspector]
    public int[] partFragmentDetail = new int[6];

    [HideInInspector]
    public List<VSResearch.RandomRewardInfo> bpInfoList = new List<VSResearch.RandomRewardInfo>();
    /// <summary>
    /// Nothing in this class clears it, so ShowAndGetReward rolls and credits rewards at most once
    /// per component.
    /// </summary>
    bool _show;

    void Awake()
    {
        buttonRewardVideo.onClick.AddListener(OnClickViewVideo);
        // Every child of panelRewardList must carry a VS2BattleRewardItem, or GetComponent returns
        // null and the call throws.
        for (int i = 0; i < panelRewardList.transform.childCount; i++)
        {
            panelRewardList.transform.GetChild(i).GetComponent<VS2BattleRewardItem>().Init(this);
        }
    }

    /// <summary>
    /// Adds money (pass money plus battle money), bills, product points, fragments and blueprint
    /// counts, saving each store after its additions. A second call doubles all of these but not
    /// parts: with passMoney 100 and moneyBattleGet 50, each call adds 150.
    /// </summary>
    void _AddRewardToAccount()
    {
        var main = VS2BattleMain.instance;

        // アカウント増やす
        VSWorldData.account.Add(AccountType.Money, main.passMoney + main.moneyBattleGet);
        VSWorldData.account.Add(AccountType.Bill, main.billBattleGet);
        VSWorldData.account.Add(AccountType.ProductPoint, main.productPointBattleGet);
        VSWorldData.account.Save();

        // parts 増やす
        for (int i = 0; i < partFragmentDetail.Length; i++)
        {
            if (partFragmentDetail[i] > 0)
                VSWorldData.partFragment.Add((PartFragmentType)i, partFragmentDetail[i]);
        }
        VSWorldData.partFragment.Save();

        // bp 増やす
        for (int i = 0; i < bpInfoList.Count; i++)
        {
            VSWorldData.reserach.Add(bpInfoList[i].name, bpInfoList[i].count);
        }
        VSWorldData.reserach.Save();
    }

    public void ShowAndGetReward(int missionId, bool gameLose = false)
    {
        if (_show) return;
        _show = true;

        // Save 
        _missionId = missionId;

        // Games
        var main = VS2BattleMain.instance;

        // PartFragment
        for (int i = 0; i < main.partFragmentCountBattleGet; i++)
        {
            // Each roll picks a random fragment type and adds a random amount to that type's
            // running total.
            var type = PartFragmentTypeHelper.Random();
            var count = CibaRandom.Range(2, 5);
            partFragmentDetail[(int)type] += count;
        }

        // Parts
        partList.Clear();
        // Parts go straight into the warehouse here rather than through _AddRewardToAccount, so
        // the double reward never repeats them.
        for (int i = 0; i < main.partBattleGet; i++)
        {
            var data = PartRandom.CreatePartLowMF();

            // List
            partList.Add(data, null);

            // Earn Wrokd
            VSWorldData.partWarehouse.AddPart(data);
        }
        // Save
        VSWorldData.partWarehouse.Save();

        // Blueprint Shards
        bpInfoList.Clear();
        // Keeps at most five distinct blueprints. A repeated name merges into its existing entry,
        // and once five entries exist each further roll adds shards to a random entry instead.
        // Seven rolls that all draw different blueprints leave five entries, with the last two
        // rolls topping up random ones.
        for (int i = 0; i < main.blueprintBattleGet; i++)
        {
            // List 还没满
            if (bpInfoList.Count < 5)
            {
                var bpInfo = VSWorldData.reserach.RandomBlueprintByCount(CibaRandom.Range(2, 6));

                // 看看还有没有 需要融合的
                int index = bpInfoList.FindIndex(b => b.name == bpInfo.name);
                if (index >= 0)
                    bpInfoList[index] = bpInfoList[index].Merge(bpInfo, VSWorldData.reserach);
                else
                    bpInfoList.Add(bpInfo);
            }
            // List 满了
            else
            {
                var randomIndex = CibaRandom.Range(0, bpInfoList.Count);
                bpInfoList[randomIndex] = bpInfoList[randomIndex].Add(CibaRandom.Range(2, 5), VSWorldData.reserach);
            }
        }
        // Crediting comes before any UI work, so a lost battle, which returns early below, still
        // keeps its rewards.
        _AddRewardToAccount();

        // Strigns Show
        for (int i = 0; i < panelRewardList.transform.childCount; i++)
        {
            panelRewardList.transform.GetChild(i).GetComponent<VS2BattleRewardItem>().Show(false);
        }

        // Title
        if (gameLose)
        {
            chest.gameObject.SetActive(false);
            buttonRewardVideo.gameObject.SetActive(false);
            textRewardTitle.text = CibaLocalization.GetUI("Reward") + CibaLocalization.GetUI("RewardModify_Lose");
            return;
        }
        else if (!VSSetting.isEndlessMode && _missionId == 0)
        {
            textRewardTitle.text = CibaLocalization.GetUI("Reward") + CibaLocalization.GetUI("RewardModify_Pirate");
        }
        else
        {
            textRewardTitle.text = CibaLocalization.GetUI("Reward");
        }
        // Chest
        _hasChest = main.hasChest;
        _hasDoubleReward = main.doubleRewardGotton;
        // With a double reward, the chest and button stay visible in their unclaimed look until
        // _UpdateRewardState swaps the chest children. Without one, OnClickViewVideo also does
        // nothing.
        if (_hasDoubleReward)
        {
            chest.GetChild(1).gameObject.SetActive(true);
            chest.GetChild(2).gameObject.SetActive(false);
            buttonRewardVideo.transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            chest.gameObject.SetActive(false);
            buttonRewardVideo.gameObject.SetActive(false);
        }

        // 成就触发
        var achievementEvent = VSDialog.Find(VSDialogCondition.BattleWin, _missionId);
        if (achievementEvent != null)
        {
            var callbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
            callbacks.Add(ModalDialogExitCode.OK, () => { _GetBattleChest(); });
            var obj = CibaModalDialogManager.ShowOld("MessageBoxVSDialog", callbacks);
            obj.GetComponent<VSMsgBoxDialog>().Init(achievementEvent, null);
        }
        // 没有成就
        else
        {
            // Chest 自动触发
            DG.Tweening.DOVirtual.DelayedCall(0.5f, _GetBattleChest);
        }
    }

    void _UpdateBattleChestOpened()
    {
        // Passed only to InitMission, so endless and pirate chests record nothing in missionPass.
        if (_hasChest && !VSSetting.isEndlessMode)
        {
            VSWorldData.missionPass.SetChestOpened(_missionId);
            VSWorldData.missionPass.Save();
        }
    }

    public void _GetBattleChest()
    {
        // Opens nothing when the battle has no chest; endless mode and the mission's special name
        // pick the endless, pirate or mission chest panel.
        if (_hasChest)
        {
            var mission = VSMissionDefine.missionData.Get(_missionId);
            var obj = CibaModalDialogManager.Show("MessageBoxChest");
            if (VSSetting.isEndlessMode)
                obj.GetComponent<VSChestPanel>().InitEndless(null);
            else
            {
                if (mission.missionSpecialName == "Pirate")
                    obj.GetComponent<VSChestPanel>().InitPirate(null, VSSetting.isHard);
                else
                    obj.GetComponent<VSChestPanel>().InitMission(_UpdateBattleChestOpened, _missionId);
            }
        }
    }

    void _UpdateRewardState()
    {
        // Runs as the chest panel callback from GetReward: it blocks further claims, greys the
        // button, shows the claimed chest child, credits the totals again and redraws the items
        // with true.
        _rewardGot = true;
        buttonRewardVideo.interactable = false;
        buttonRewardVideo.transform.GetChild(0).GetComponent<Image>().color = Color.gray * 0.7f;
        buttonRewardVideo.transform.GetChild(2).gameObject.SetActive(false);
        buttonRewardVideo.transform.GetChild(3).gameObject.SetActive(true);
        buttonRewardVideo.transform.GetChild(4).gameObject.SetActive(false);
        chest.GetChild(0).gameObject.SetActive(false);
        chest.GetChild(1).gameObject.SetActive(false);
        chest.GetChild(2).gameObject.SetActive(true);

        _AddRewardToAccount();

        for (int i = 0; i < panelRewardList.transform.childCount; i++)
        {
            panelRewardList.transform.GetChild(i).GetComponent<VS2BattleRewardItem>().Show(true);
        }
    }

    public void GetReward()
    {
        if (_rewardGot)
            return;

        var mission = VSMissionDefine.missionData.Get(_missionId);
        var obj = CibaModalDialogManager.Show("MessageBoxChest");

        // Unlike _GetBattleChest, this passes -1 instead of the mission id to InitMission, and
        // false instead of VSSetting.isHard to InitPirate.
        if (VSSetting.isEndlessMode)
            obj.GetComponent<VSChestPanel>().InitEndless(_UpdateRewardState);
        else if (mission.missionSpecialName == "Pirate")
            obj.GetComponent<VSChestPanel>().InitPirate(_UpdateRewardState, false);
        else
            obj.GetComponent<VSChestPanel>().InitMission(_UpdateRewardState, -1);
    }

    public void OnClickViewVideo()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (!_hasDoubleReward)
            return;

        // 双倍奖励
        if (!VSWorldData.info.isVip)
        {
            // Non-VIP players must watch a video; GetReward runs from the video callback, which is
            // registered before the video is shown.
            CibaAppTool.AutoAdsInit(
            videoCallback: (type, amount) =>
            {
                GetReward();
            });
            CibaAppTool.AutoAdsShowVideo();
        }
        else
        {
            GetReward();
        }
    }

    public void OnClickAgain()
    {
    }


    void Start()
    {

    }

    void Update()
    {

    }


}
