/*
 * Drives the battle HUD: each frame it fills the two base health bars from VS2BattleMain's
 * unitBase entries, draws the match clock, and refreshes the enemy AI text while that label is
 * visible. Init binds the unit buttons and the skill button to the player building and numbers the
 * lane areas, which the buttons' drag handlers then show, hide and hit-test. The static instance
 * is set in Awake and cleared in OnDestroy, so other HUD scripts reach this object only while it
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

class VS2BattlePlayUI : MonoBehaviour
{
    public static VS2BattlePlayUI instance;

    public VSBattleEndUI battleEndUI;

    public Image imageMyHpBar;
    public Image imageEnemyHpBar;
    public Image imageMyHpBarShadow;
    public Image imageEnemyHpBarShadow;
    float myHpBarShadowTimer = 0.2f;
    float enemyHpBarShadowTimer = 0.2f;

    public Text textTime;
    public Text textQuestInfo;

    public VS2BattleUnitButton[] buttonUnits;
    public VS2BattleSkillButton buttonSkill;
    public VS2ChannelArea[] channelAreas;

    public Text textAnalysis;
    VS2PlayerBuilding player0Building;

    public void Init(VS2PlayerBuilding building, BaseSkill skill)
    {
        // Button i is bound to building unit slot i, so there must be no more buttons than
        // building.unitInfos entries.
        for (int i = 0; i < buttonUnits.Length; i++)
        {
            buttonUnits[i].Init(building, i, 1); //绑定科技兵种
        }
        player0Building = building;
        buttonSkill.Init(building, skill, 1);

        for (int i = 0; i < channelAreas.Length; i++)
        {
            // The lane index comes from array order, and the drag handlers read it back as the
            // lane to spawn or cast in.
            channelAreas[i].channelIdx = i;
            channelAreas[i].Hide();
        }
        imageMyHpBar.fillAmount = 1.0f;
        imageEnemyHpBar.fillAmount = 1.0f;
        imageMyHpBarShadow.fillAmount = 1.0f;
        imageEnemyHpBarShadow.fillAmount = 1.0f;

    }

    public void ShowChannelAreas()
    {
        for (int i = 0; i < channelAreas.Length; i++)
        {
            channelAreas[i].Show();
        }
    }

    public void HideChannelAreas()
    {
        for (int i = 0; i < channelAreas.Length; i++)
        {
            channelAreas[i].Hide();
        }
    }

    void Awake()
    {
        instance = this;
    }



    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        if (VS2BattleMain.instance.unitBase[0])
        {
            // Fill is current health over max health, so 300 of 1200 gives 0.25.
            imageMyHpBar.fillAmount = (float)VS2BattleMain.instance.unitBase[0].curHp / (float)VS2BattleMain.instance.unitBase[0].hp;
        }

        if (VS2BattleMain.instance.unitBase[1])
        {
            imageEnemyHpBar.fillAmount = (float)VS2BattleMain.instance.unitBase[1].curHp / (float)VS2BattleMain.instance.unitBase[1].hp;
        }

        // Once gameTimer is within 60 of gameTime the clock flashes; PingPong over 0.2 swings the
        // blend from 0 to 1 and back every 0.4 seconds.
        if (VS2BattleMain.instance.gameTime - (int)VS2BattleMain.instance.gameTimer <= 60)
        {
            float lp = Mathf.PingPong(Time.time, 0.2f) / 0.2f;
            textTime.color = Color.Lerp(Color.red, Color.yellow, lp);
        }
        else
        {
            textTime.color = Color.green;
        }
        // Shown as minutes and zero-padded seconds, so a gameTimer of 125.7 reads "2:05".
        textTime.text = ((int)VS2BattleMain.instance.gameTimer / 60).ToString() + ":" + ((int)VS2BattleMain.instance.gameTimer % 60).ToString("00");

        if (textAnalysis.gameObject.activeSelf)
        {
            textAnalysis.text = VS2BattleMain.instance.enemyAi.ToText();
        }
    }

    public void ClearState(VS2BattleUnitButton exclude)
    {
        for (int i = 0; i < buttonUnits.Length; i++)
        {
            if (exclude != buttonUnits[i])
            {
                buttonUnits[i].ClearState();
            }
        }
    }
}
