/*
 * Shows one research entry and handles unlocking it. Init looks up the research condition by name,
 * prepares the shared generic source from that condition's type and name, hands the source to the
 * info panel on the same GameObject, and calls _Set to style the entry. _Set styles the entry as
 * complete, ready or locked. The unlock button spends the cost, marks the research complete, and
 * unlocks the unit, skill or turret in the player fleet. It then saves, restyles this entry and
 * refreshes the fleet, the research panel and, during fleet preparation, the fleet item panel.
 * Init must run before any click, because the condition and the source contents come from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CibaLib;
using DG.Tweening;

//科技单项
public class VSResearchItemPanel : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Progress text colour once the research is complete; colorUncomplete is used while it is
    /// neither complete nor ready.
    /// </summary>
    public Color colorComplete;
    public Color colorUncomplete;

    public Image imageIcon;
    public Text textCondition;
    public Text textProgress;
    public Image imageBlueprintIcon;
    public Text textComplete;
    public Text textCost;
    public GameObject goCost;

    public Button buttonDriver;
    public Button buttonOtherDriver;
    public Button buttonUnlock;
    public Image imageOnButton;

    /// <summary>
    /// Set by Init; _Set and the unlock handler read its name and cost, so it is null until Init
    /// has run.
    /// </summary>
    VSResearchCondition _re;
    /// <summary>
    /// Created once in Awake and re-prepared by every Init, so the popup and the unlock logic
    /// always act on the last research passed to Init.
    /// </summary>
    VSGenericSource _source;

    void Awake()
    {
        buttonUnlock.onClick.AddListener(OnClickButtonClick);
        _source = new VSGenericSource();
    }


    //显示详细信息
    //触发:点击某个项
    //计算:计算显示信息,包括解锁需要的条件,解锁获得的功能,消耗
    public void Init(string researchName)
    {
        _re = VSWorldData.reserach.GetResearchCondition(researchName);
        _source.PrepareNoLevel(_re.genericType, _re.name, 1);
        // Needs a VSGenericInfo_MainPanel on the same GameObject; GetComponent returns null
        // without one and Show would then fail.
        var panel = GetComponent<VSGenericInfo_MainPanel>();
        panel.Show(_source);
        _Set();
    }


    //设置详细信息
    void _Set()
    {
        // Complete takes priority: a research that is both complete and ready gets the completed
        // styling from the else branch.
        bool isComplete = VSWorldData.reserach.IsResearchComplete(_re.name);
        bool isReady = VSWorldData.reserach.IsResearchReady(_re.name);

        // The cost text is written in both branches, but after completion its group goQCost is
        // hidden, so it only shows while the research is pending.
        textCost.text = _re.cost.ToString();
        if(!isComplete)
        {
            textProgress.text = VSWorldData.reserach.GetResearchProgress(_re.name);
            buttonDriver.gameObject.SetActive(false);
            buttonOtherDriver.gameObject.SetActive(false);

            if (isReady)
            {
                textProgress.color = Color.green;
                // Inside this branch isReady is true, so the unlock button becomes clickable and
                // its image turns white.
                buttonUnlock.interactable = isReady;
                imageOnButton.color = Color.white;

            }
            else
            {
                textProgress.color = colorUncomplete;
                buttonUnlock.interactable = false;
                imageOnButton.color = Color.gray;

            }

            // The icon stays grey until the research is complete; the else branch turns it white.
            imageIcon.color = Color.gray;
           
            textComplete.gameObject.SetActive(false);

            goCost.gameObject.SetActive(true);
            textProgress.gameObject.SetActive(true);
            imageBlueprintIcon.gameObject.SetActive(true);









        }
        else//完成以后
        {
            goCost.gameObject.SetActive(false);
            // Once complete, the progress text shows the research tracker's indexer value for this
            // name instead of the progress string.
            textProgress.text = VSWorldData.reserach[_re.name].ToString();
            textProgress.gameObject.SetActive(true);
            imageBlueprintIcon.gameObject.SetActive(true);
            textComplete.gameObject.SetActive(true);
            buttonUnlock.interactable = false;
            imageOnButton.color = Color.gray;
            imageIcon.color = Color.white;
            textProgress.color = colorComplete;

        }


    }

    //点击了解锁按钮
    public void OnClickButtonClick()
    {
        // Dispatch by the type prepared in Init; for any other type the click does nothing.
        if (_source.type == GenericType.SingleUnit)
        {
            var self = VSWorldData.playerFleet.GetUnitInfo(_source.unit.unitName);
            // Only unlocks when the fleet has no info for this unit yet; if the unit is already
            // owned the click is silently ignored.
            if (self == null)
            {
                int cost = _re.cost;
                // A cost of 0 short-circuits, so CostMoney is not called; otherwise a false result
                // from CostMoney takes the error branch and nothing is unlocked.
                if (cost == 0 || VSWorldData.playerInfo.CostMoney(cost))
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UIUnlock);
                    // Completion and unlock come before SaveAll so both are saved, and _Set runs
                    // after them so the entry is restyled as complete.
                    VSWorldData.reserach.Complete(_re.name);
                    VSWorldData.playerFleet.UnlockUnit(_source.unit.unitName);
                    VSWorldData.SaveAll();
                    _Set();
                    VSGenericPlayerFleet.Rebuild();
                    // Renew broadcasts MC_Renew through the research panel, so sibling entries and
                    // badges re-check their readiness.
                    VSResearchPanel.instance.Renew();
                    // The fleet item panel is rebuilt only during fleet preparation.
                    if (Common.gameState == GameState.FleetPrepare)
                    {
                        VSFleetMain.instance.panelItem.OnRebuild();
                    }
                }
                else
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                    CibaPopupTextWindow.ShowMsgWithKey("NoEnoughMoney");
                }
            }
        }
        else if (_source.type == GenericType.BaseSkill)
        {

            if (!VSWorldData.playerFleet.HasSkill(_source.skillName))
            {
                int cost = _re.cost;
                if (cost == 0 || VSWorldData.playerInfo.CostMoney(cost))
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UIUnlock);
                    VSWorldData.playerFleet.UnlockSkill(_source.skillName);
                    VSWorldData.reserach.Complete(_re.name);
                    VSWorldData.SaveAll();
                    _Set();
                    VSGenericPlayerFleet.Rebuild();
                    VSResearchPanel.instance.Renew();
                    if (Common.gameState == GameState.FleetPrepare)
                    {
                        VSFleetMain.instance.panelItem.OnRebuild();
                    }
                }
                else
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                    CibaPopupTextWindow.ShowMsgWithKey("NoEnoughMoney");
                }
            }
        }
        else if (_source.type == GenericType.Turret)
        {
            // Same flow as the other branches, except that UnlockTurret is used and the fleet is
            // rebuilt before this entry is restyled.
            if (!VSWorldData.playerFleet.HasSkill(_source.unit.unitName))
            {
                int cost = _re.cost;
                if (cost == 0 || VSWorldData.playerInfo.CostMoney(cost))
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UIUnlock);
                    VSWorldData.playerFleet.UnlockTurret(_source.unit.unitName);
                    VSWorldData.reserach.Complete(_re.name);
                    VSWorldData.SaveAll();
                    VSGenericPlayerFleet.Rebuild();
                    _Set();
                    VSResearchPanel.instance.Renew();
                    if (Common.gameState == GameState.FleetPrepare)
                    {
                        VSFleetMain.instance.panelItem.OnRebuild();
                    }
                }
                else
                {
                    CibaPopupTextWindow.ShowMsgWithKey("NoEnoughMoney");
                    VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                }
            }
        }
    }

    /// <summary>
    /// Called through IPointerDownHandler on any press over the entry; it opens the info popup for
    /// the same source at the pointer's screen position.
    /// </summary>
    public void OnPointerDown(PointerEventData data)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        VSGenericInfo_PopupWindow.ShowGenericInfo(_source, data.position);

    }
}
