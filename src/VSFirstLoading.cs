/*
 * Runs the first scene. Awake initialises shared systems; Start then either shows the opening
 * story and loads the tutorial battle, or begins preloading the main menu. Menu loading is held
 * back with allowSceneActivation false. Update polls the load progress, drives the progress bar,
 * text and background alpha, and then lets the scene activate. preloadMapState tells Update which
 * load it is watching.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VSFirstLoading : MonoBehaviour {
    public Image imageProgressBar;
    public Text textProgress;
    public Image imageBG;

    private AsyncOperation m_Async;//异步加载对象

    private AsyncOperation m_AsyncMap;//异步加载对象

    /// <summary>
    /// 0 means nothing to watch, 1 the additive world map load, and 2 the main menu load.
    /// </summary>
    private int preloadMapState = 0;

    void Awake() {
        CibaNetworkTime.Init();
        CibaLocalization.sceneName = SceneManager.GetActiveScene().name;
        Common.gameState = GameState.FleetPrepare;
        Common.Init();
        VSAudioPlayer.Init();

        AlralioFontLocalizeMgr.Init();//国际化设置
    }

    // Use this for initialization
    void Start () {

        if (VSGameSetting.instance.firstPlay) {
            //第一次进入游戏，播放剧情
            VSAudioPlayer.StopBGM();
            Dictionary<ModalDialogExitCode, ModalDialogExitCallback> buttonList = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
            // The tutorial battle starts loading only after the player confirms the story dialog.
            buttonList.Add(ModalDialogExitCode.OK, () => {
                StartCoroutine(LoadSceneBattle());
            });
            GameObject go=CibaModalDialogManager.ShowOld("MessageBoxStory", buttonList);
            VSMsgBoxStory msg=go.GetComponent<VSMsgBoxStory>();
            msg.Init("S0");

        } else {

            VSAudioPlayer.PlayBGM(5, true);
            StartCoroutine(LoadSceneMenu());
        }
    }

    IEnumerator LoadSceneBattle() {
        // The tutorial mission and battle flags are set before VSBattle loads so it starts in
        // tutorial mode.
        VSMissionDefine.missionData.CreateTutorial();

        VSSetting.isHard = false;
        VSSetting.tutorialBattle = true;
        VSSetting.missionSelect = 0;

        //加载场景
        m_Async = SceneManager.LoadSceneAsync("VSBattle");
        VSLoadingPanel.Show(m_Async);

        yield return m_Async;
    }

    IEnumerator LoadSceneMap() {
        //加载场景
        m_AsyncMap = SceneManager.LoadSceneAsync("VSWorldMap", LoadSceneMode.Additive);

        m_AsyncMap.allowSceneActivation = false;
        preloadMapState = 1;
        yield return m_AsyncMap;
    }

    IEnumerator LoadSceneMenu() {
        //加载场景
        m_Async = SceneManager.LoadSceneAsync("VSMainMenu");

        // While activation is held, Unity stops progress at 0.9, which is why Update tests against
        // 0.89.
        m_Async.allowSceneActivation = false;
        preloadMapState = 2;
        yield return m_Async;
    }

    void Update () {
        if (preloadMapState == 1) {
            // Past the threshold, LoadScene in its default single mode loads the menu and replaces
            // the loaded scenes.
            if (m_AsyncMap.progress > 0.89f) {
                SceneManager.LoadScene("VSMainMenu");

            } else {
                // Progress is scaled so that 0.89 counts as full; 0.445 shows 50%.
                float team=m_AsyncMap.progress/0.89f;
                textProgress.text = (team*100f).ToString("f0") + "%";
                imageProgressBar.fillAmount = (team);
                imageBG.color = CibaColor.Alpha(imageBG.color, team);
            }
        } else if(preloadMapState == 2){
            if (m_Async.progress > 0.89f) {
                // Once activation is allowed, the held scene finishes loading and switches in.
                m_Async.allowSceneActivation = true;
            } else {
                // The menu load fills only the top 30% of the bar: progress 0 shows 70% and 0.445
                // shows 85%.
                float team=m_Async.progress/0.89f*0.3f+0.7f;
                if(m_Async.progress>0.89f){
                    team=1f;
                }
                textProgress.text = (team*100f).ToString("f0") + "%";
                imageProgressBar.fillAmount = (team);
                imageBG.color = CibaColor.Alpha(imageBG.color, team);

            }
        }
    }
}
