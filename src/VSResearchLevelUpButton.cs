/*
 * Level-up button for either a single unit or the base, depending on the isBase flag. MC_Show
 * stores the source and decides visibility, interactability and the cost label. Update recolours
 * the cost every frame, using the error colour whenever the player's money is below the next
 * level's cost. OnClick spends the money, raises the level, saves and fires onItemChange. MC_Show
 * must be called before the first Update or click, since both dereference the stored source.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CibaLib;
using System.Collections;

//tech练习部分的功能按钮
public class VSResearchLevelUpButton : MonoBehaviour
{
    /// <summary>
    /// Assigned only by MC_Show; Update and OnClick read its type, level and unit name.
    /// </summary>
    VSGenericSource _source;

    public Button button;
    public Text textCost;
    public Image textImage;
    /// <summary>
    /// True on the instance meant for the base, false on the one meant for single units; MC_Show
    /// hides the button when the source type does not match.
    /// </summary>
    public bool isBase;
    /// <summary>
    /// Captured in Awake so Update can restore it once the cost becomes affordable again.
    /// </summary>
    Color _orignColor;

    void Awake()
    {
        button.onClick.AddListener(OnClick);
        _orignColor = textCost.color;
    }

    /// <summary>
    /// Waits two seconds of scaled game time, then hides the given transform's GameObject.
    /// </summary>
    IEnumerator _CloseHitsTransform(Transform hitsMothershipLevelUp)
    {
        yield return new WaitForSeconds(2.0f);
        hitsMothershipLevelUp.gameObject.SetActive(false);

    }
    void OnClick()
    {
        if (_source.type == GenericType.SingleUnit)
        {
            var self = VSWorldData.playerFleet.GetUnitInfo(_source.unitName);
            // The cost is computed from the stored level before it is incremented, using the unit
            // config's cost factor; no level cap is checked on this path.
            int cost = VSConst.GetDefaultLevelUpMoneyCost(self.level, VSUnitConfigDefine.Get(self.name).levelCostFactor);
            if (VSWorldData.playerInfo.CostMoney(cost))
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UILevelUp);
                // The saved unit info and the live unit are both raised by one, then the unit's
                // Part is levelled and its stats are recalculated, so the saved data and the unit
                // stay in step.
                self.level++;
                _source.unit.level++;
                _source.unit.GetComponent<Part>().LevelUp(1);
                _source.unit.Recalc();
                VSWorldData.SaveAll();
                VSFleetUIEvent.onItemChange(_source);
            }
            else
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                CibaPopupTextWindow.ShowMsgWithKey("NoEnoughMoney");
            }
        }
        else if (_source.type == GenericType.Base)
        {
            // The base stops at level 30; a click at 30 plays the error sound and shows MaxLimit
            // instead of charging.
            if (VSWorldData.playerFleet.baseInfo.level < 30)
            {
                int cost = VSConst.GetBaseLevelUpMoneyCost(VSWorldData.playerFleet.baseInfo.level);
                if (VSWorldData.playerInfo.CostMoney(cost))
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UILevelUp);
                    VSWorldData.playerFleet.baseInfo.level++;
                    //四海升级直接获得技能点
                    VSWorldData.playerInfo.techPointLeft++;
                    VSGenericPlayerFleet.BaseLevelUp();
                    // The UI event fires before SaveAll here, while the unit path saves first;
                    // listeners see the new level either way.
                    VSFleetUIEvent.onItemChange(_source);
                    VSWorldData.SaveAll();
                }
                else
                {
                    VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                    CibaPopupTextWindow.ShowMsgWithKey("NoEnoughMoney");

                }
            }
            else
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                CibaPopupTextWindow.ShowMsgWithKey("MaxLimit");
            }

        }
    }

    public void MC_Show(VSGenericSource source)
    {
        _source = source;
        // Role mismatch hides everything. For example, isBase false with a Base source is caught
        // here, and isBase true with a SingleUnit source is caught by the next branch.
        if (source.type != GenericType.SingleUnit && !isBase)
        {
            button.gameObject.SetActive(false);
            textCost.text = string.Empty;
            textImage.gameObject.SetActive(false);

        }
        else if (source.type != GenericType.Base && isBase)
        {
            button.gameObject.SetActive(false);
            textCost.text = string.Empty;
            textImage.gameObject.SetActive(false);
        }
        //显示旗舰
        else if (source.type == GenericType.SingleUnit)
        {
            // Below 30 the cost label is shown; at 30 the button stays visible but disabled and
            // the label is cleared.
            if (_source.level < 30)
            {
                button.gameObject.SetActive(true);
                button.interactable = true;
                textImage.gameObject.SetActive(true);
                textCost.text = CibaLocalization.FormatScene("LevelUpCast", VSConst.GetDefaultLevelUpMoneyCost(_source.level, VSUnitConfigDefine.Get(_source.unitName).levelCostFactor));
            }
            else//完成
            {
                button.gameObject.SetActive(true);
                button.interactable = false;
                textCost.text = string.Empty;
                textImage.gameObject.SetActive(false);
            }

        }
        //显示四海
        else if (source.type == GenericType.Base)
        {
            if (_source.level < 30)
            {
                button.gameObject.SetActive(true);
                button.interactable = true;
                textImage.gameObject.SetActive(true);
                textCost.text = CibaLocalization.FormatScene("LevelUpCast", VSConst.GetBaseLevelUpMoneyCost(_source.level));
           
            }
            else//满级了
            {
                button.gameObject.SetActive(true);
                button.interactable = false;
                textCost.text = string.Empty;
                textImage.gameObject.SetActive(false);
            }

        }
    }

    void Update()
    {
        // Uses the same cost formulas as MC_Show, so the colour matches the shown price; other
        // source types leave the colour unchanged.
        if (_source.type == GenericType.SingleUnit)
        {
            if (VSConst.GetDefaultLevelUpMoneyCost(_source.level, VSUnitConfigDefine.Get(_source.unitName).levelCostFactor) > VSWorldData.playerInfo.money)
            {
                textCost.color = VSConst.uiColorError;
            }
            else
            {
                textCost.color = _orignColor;
            }

        }
        else if (_source.type == GenericType.Base)
        {
            if (VSConst.GetBaseLevelUpMoneyCost(_source.level) > VSWorldData.playerInfo.money)
            {
                textCost.color = VSConst.uiColorError;
            }
            else
            {
                textCost.color = _orignColor;
            }

        }
    }
}
