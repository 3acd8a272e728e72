/*
 * Scene controller for the fleet preparation screen, reachable through the static instance. Awake
 * sets up shared state and loads item sources for the first player. It also shows either the
 * view-only or the play buttons, unpauses time, resets the shared UI events and wires the category
 * change to the panel switcher. Start replays the stored category and filter so subscribers draw
 * their initial state, and it may open a mission-prepare dialog. The tech and driver dialogs hide
 * the main panel until the shared close handler restores and refreshes it. World data is saved on
 * destroy and whenever the app loses focus.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class VS2FleetMain : MonoBehaviour
{
    public static VS2FleetMain instance;
    public Transform nodeUnitModelList;
    public VS2FleetUI ui;
    public GameObject panelLoading;
    public GameObject tutorialShowPanel;
    public PlayerData playerData;

    /// <summary>
    /// The older screens' item list: the list the fleet shows items in.
    /// </summary>
    public VS2FleetItemListView panelItem
    {
        get { return ui.panelItemView.GetComponent<VS2FleetItemListView>(); }
    }

    void Awake()
    {
        instance = this;
        CibaLocalization.sceneName = "VSFleet";
        Common.Init(GameState.Fleet);
        VSMissionDefine.SetDiffcult();

        playerData = PlayerData.player[0];
        VS2GenericSourceList.Load(nodeUnitModelList, playerData);

        var missionID = VSSetting.missionSelect;
        if (VSSetting.missionPrepareViewOnly)
        {
            ui.panelButtonView.SetActive(true);
            ui.panelButtonPlay.SetActive(false);
            missionID = 1;
        }
        else
        {
            ui.panelButtonView.SetActive(false);
            ui.panelButtonPlay.SetActive(true);
        }
        Time.timeScale = 1f;
        Common.pause = false;


        // Static handlers survive a scene load, so Init drops any left over from an earlier visit
        // to this screen.
        VS2FleetUIEvent.Init();
        // This uses assignment rather than +=, so it replaces every handler already subscribed,
        // including any added by Awake calls that ran before this one.
        VS2FleetUIEvent.onItemTypeChange = ui.OnItemTypeChange;
    }

    void Start()
    {
        // Both stored values are sent again so that subscribers registered in Awake update to
        // them. The category change also reaches ui.OnItemTypeChange, which switches the panels.
        VS2FleetUIEvent.ChangeItemType(VS2FleetUIEvent.curItemType);
        VS2FleetUIEvent.ChangeUnitFilter(VS2FleetUIEvent.curUnitFilter);
        panelLoading.SetActive(false);
        VSAudioPlayer.PlayBGM(0, true);
        if (!VSSetting.missionPrepareViewOnly)
        {
            var dCode = VSDialog.Find(VSDialogCondition.MissionPrepare, VSSetting.missionSelect);
            if (dCode != null)
            {
                var mb = CibaModalDialogManager.Show("MessageBoxVSDialog");
                mb.GetComponent<VSMsgBoxDialog>().Init(dCode, tutorialShowPanel);
                return;
            }
        }                    
    }
    void OnDestroy()
    {
        instance = null;
        VS2GenericSourceList.Clear();
        VSWorldData.SaveAll();
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            VSWorldData.SaveAll();
        }
    }

    public void OnClickStart()
    {
        if (VS2FleetUIEvent.inDragging) return;
        
        // Fuel is deducted and the world data saved before the battle scene starts loading.
        VSWorldData.info.fuel -= VSConst.battleFuelCost;
        if (VSSetting.isEndlessMode)
        {
            VSWorldData.endless.StartBattle();
        }
        VSWorldData.SaveAll();
        VSLoadingPanel.Load("VSBattle");
    }

    public void OnClickReturn()
    {
        if (VS2FleetUIEvent.inDragging) return;

        if (VSSetting.isEndlessMode)
        {
            VSLoadingPanel.Load("VSEndless");
        }
        else
        {
            VSLoadingPanel.Load("VSWorldMap");
        }
    }

    public void OnClickBattleInfo()
    {
        if (VS2FleetUIEvent.inDragging) return;

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        var missionID = VSSetting.missionSelect;
        var mb = CibaModalDialogManager.Show("MessageBoxBattleInfo");
        mb.GetComponent<VSMsgBoxBattleInfo>().Init(missionID);
    }

    public void OnClickTech()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        var callBack = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        callBack.Add(ModalDialogExitCode.Close, _OnCloseMB);
        var mb = CibaModalDialogManager.ShowOld("MessageBoxTechTree", callBack);
        mb.GetComponentInChildren<VSResearchPanel>().Init();
        // The main panel stays hidden while the dialog is open; _OnCloseMB shows it again.
        ui.panelFleetMain.SetActive(false);
    }

    public void OpenDriverUp(VS2GenericSource source)
    {
        var callBack = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        callBack.Add(ModalDialogExitCode.Close, _OnCloseMB);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        var mb = CibaModalDialogManager.ShowOld("MessageBoxDriverUp", callBack);
        mb.GetComponent<VSMsgBoxDriverUp>().Init(source);
        ui.panelFleetMain.SetActive(false);
    }

    /// <summary>
    /// Shared close handler for tech tree and driver dialogs: recomputes stats and reloads the
    /// current category and the slots in use so the lists and slots show updated values.
    /// </summary>
    void _OnCloseMB()
    {       
        ui.panelFleetMain.SetActive(true);
        
        // DriverUp需要刷新
        VSWorldData.player.CalcGlobal();
        VS2GenericSourceList.Recalc();
        VS2FleetUIEvent.ChangeItemType(VS2FleetUIEvent.curItemType);
        foreach (VS2FleetInUseSlot slot in ui.panelFleetMain.GetComponentsInChildren<VS2FleetInUseSlot>())
            slot.Refresh();
    }

    void Update()
    {
        VSWorldData.TimeRefresh();
    }
}
