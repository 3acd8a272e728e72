/*
 * Tech tree with six tabs: light, middle, heavy and super units, base skills and turrets. Init
 * checks conditions, publishes the static instance, marks the light tab active, puts content1 on
 * screen and parks content2 one width to the right, then fills content1 with light-unit research.
 * Each tab click rebuilds the list of research keys for its category and fills the hidden content
 * with it. It then slides the hidden content in while the shown content slides out over 0.2
 * seconds. When the animation completes, the two contents swap roles. Renew re-broadcasts to every
 * child so entries and badges refresh after an unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CibaLib;
using DG.Tweening;

//科技树
public class VSResearchPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Init rather than Awake; research entries call instance.Renew after unlocking, so Init
    /// must have run first.
    /// </summary>
    public static VSResearchPanel instance;

    //两个内容，互相切换
    public RectTransform content1;
    public RectTransform content2;

    public Button buttonLight;
    public Button buttonMiddle;
    public Button buttonHeavy;
    public Button buttonSuper;
    public Button buttonSkill;
    public Button buttonTurret;
    public Sprite imageBtnActive;
    public Sprite imageBtnNormal;



    /// <summary>
    /// The two contents trade these roles in _OnAnimComplete, so each tab switch fills whichever
    /// one is currently off screen.
    /// </summary>
    RectTransform _contentShown;
    RectTransform _contentHidden;

    /// <summary>
    /// Tab index: 0 light, 1 middle, 2 heavy, 3 super, 4 skill, 5 turret. Clicking the tab already
    /// selected only plays the click sound.
    /// </summary>
    int _curSelect;


    /// <summary>
    /// Research keys for the current tab, in the order the condition dictionary enumerates them;
    /// entry i is shown by child i of the content being filled.
    /// </summary>
    List<string> __researchs = new List<string>();

    void Awake()
    {
        buttonLight.onClick.AddListener(OnClickLight);
        buttonMiddle.onClick.AddListener(OnClickMiddle);
        buttonHeavy.onClick.AddListener(OnClickHeavy);
        buttonSuper.onClick.AddListener(OnClickSuper);
        buttonSkill.onClick.AddListener(OnClickSkill);
        buttonTurret.onClick.AddListener(OnClickTurret);
    }

    public void Init()
    {
        // Conditions are checked before any entries are built, so readiness shown by the entries
        // reflects the current state.
        VSWorldData.reserach.ConditionCheck();

        instance = this;

        buttonLight.interactable = true;
        buttonMiddle.interactable = true;
        buttonHeavy.interactable = true;
        buttonSuper.interactable = true;
        buttonSkill.interactable = true;
        buttonTurret.interactable = true;


        // Slide offsets come from content1's width. With a width of 800, hidden content waits at
        // 800, shown content sits at 0 and outgoing content exits to -800.
        _posHStart = content1.sizeDelta.x ;
        _posHEnd = -_posHStart;
        _posShow = 0;


        content1.localPosition = new Vector3(_posShow, content1.localPosition.y, 0);
        content2.localPosition = new Vector3(_posHStart, content2.localPosition.y, 0);
        buttonLight.GetComponent<Image>().sprite = imageBtnActive;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnNormal;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSuper.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSkill.GetComponent<Image>().sprite = imageBtnNormal;
        buttonTurret.GetComponent<Image>().sprite = imageBtnNormal;

        __researchs.Clear();
        // Keeps only single-unit research whose unit document has the Light defence type, the same
        // filter OnClickLight uses.
        foreach (var re in VSWorldData.reserach.researchCondition)
        {


            //单位
            if (re.Value.genericType == GenericType.SingleUnit)
            {
                DefenceType def = SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(re.Value.name));
                if (def == DefenceType.Light) __researchs.Add(re.Key);
            }
        }
        // Index 0 matches the light tab, which was just given the active sprite, so a later light
        // click returns early.
        _curSelect = 0;

        _contentShown = content1;
        _contentHidden = content2;
        // The first fill goes straight into the visible content, with no animation.
        _SetContent(content1);


    }

    public void Renew()
    {
        // Calls MC_Renew on every component of this object and its descendants that defines it;
        // DontRequireReceiver stops Unity from logging errors for objects without the method.
        BroadcastMessage("MC_Renew", null, SendMessageOptions.DontRequireReceiver);
    }

    public void OnClickLight()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);


        // The early return comes after the sound, so a repeated click still gives audio feedback
        // but does not rebuild or animate.
        if (_curSelect == 0) return;



        _curSelect = 0;
        buttonLight.GetComponent<Image>().sprite = imageBtnActive;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnNormal;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSuper.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSkill.GetComponent<Image>().sprite = imageBtnNormal;
        buttonTurret.GetComponent<Image>().sprite = imageBtnNormal;

        __researchs.Clear();
        foreach (var re in VSWorldData.reserach.researchCondition)
        {
            if (re.Value.genericType == GenericType.SingleUnit)
            {
                DefenceType def = SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(re.Value.name));
                if (def == DefenceType.Light) __researchs.Add(re.Key);
            }

        }


        // The new list always goes into the off-screen content, and the animation then brings it
        // in.
        _SetContent(_contentHidden);
        _ShowAnim();
    }

    public void OnClickMiddle()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);


        if (_curSelect == 1) return;
        _curSelect = 1;
        buttonLight.GetComponent<Image>().sprite = imageBtnNormal;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnActive;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSuper.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSkill.GetComponent<Image>().sprite = imageBtnNormal;
        buttonTurret.GetComponent<Image>().sprite = imageBtnNormal;

        __researchs.Clear();
        foreach (var re in VSWorldData.reserach.researchCondition)
        {

            if (re.Value.genericType == GenericType.SingleUnit)
            {
                DefenceType def = SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(re.Value.name));
                if (def == DefenceType.Middle) __researchs.Add(re.Key);
            }

        }


        _SetContent(_contentHidden);
        _ShowAnim();

    }
    public void OnClickHeavy()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);


        if (_curSelect == 2) return;
        _curSelect = 2;
        buttonLight.GetComponent<Image>().sprite = imageBtnNormal;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnNormal;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnActive;
        buttonSuper.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSkill.GetComponent<Image>().sprite = imageBtnNormal;
        buttonTurret.GetComponent<Image>().sprite = imageBtnNormal;

        __researchs.Clear();
        foreach (var re in VSWorldData.reserach.researchCondition)
        {
            if (re.Value.genericType == GenericType.SingleUnit)
            {
                DefenceType def = SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(re.Value.name));
                if (def == DefenceType.Heavy) __researchs.Add(re.Key);
            }
        }
        _SetContent(_contentHidden);
        _ShowAnim();


    }
    public void OnClickSuper()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);


        if (_curSelect == 3) return;
        _curSelect = 3;
        buttonLight.GetComponent<Image>().sprite = imageBtnNormal;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnNormal;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSuper.GetComponent<Image>().sprite = imageBtnActive;
        buttonSkill.GetComponent<Image>().sprite = imageBtnNormal;
        buttonTurret.GetComponent<Image>().sprite = imageBtnNormal;

        __researchs.Clear();
        foreach (var re in VSWorldData.reserach.researchCondition)
        {
            if (re.Value.genericType == GenericType.SingleUnit)
            {
                DefenceType def = SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(re.Value.name));
                if (def == DefenceType.Super) __researchs.Add(re.Key);
            }
        }
        _SetContent(_contentHidden);
        _ShowAnim();


    }
    public void OnClickSkill()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);


        if (_curSelect == 4) return;
        _curSelect = 4;
        buttonLight.GetComponent<Image>().sprite = imageBtnNormal;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnNormal;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSuper.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSkill.GetComponent<Image>().sprite = imageBtnActive;
        buttonTurret.GetComponent<Image>().sprite = imageBtnNormal;

        __researchs.Clear();
        foreach (var re in VSWorldData.reserach.researchCondition)
        {

            // The skill tab lists base-skill research, with no defence-type filter.
            if (re.Value.genericType == GenericType.BaseSkill) __researchs.Add(re.Key);

        }


        _SetContent(_contentHidden);
        _ShowAnim();
    }
    public void OnClickTurret()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);



        if (_curSelect == 5) return;
        _curSelect = 5;
        buttonLight.GetComponent<Image>().sprite = imageBtnNormal;
        buttonMiddle.GetComponent<Image>().sprite = imageBtnNormal;
        buttonHeavy.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSuper.GetComponent<Image>().sprite = imageBtnNormal;
        buttonSkill.GetComponent<Image>().sprite = imageBtnNormal;
        buttonTurret.GetComponent<Image>().sprite = imageBtnActive;

        __researchs.Clear();
        foreach (var re in VSWorldData.reserach.researchCondition)
        {

            // The turret tab lists turret research, with no defence-type filter.
            if (re.Value.genericType == GenericType.Turret) __researchs.Add(re.Key);

        }


        _SetContent(_contentHidden);
        _ShowAnim();
    }

    float _posHStart;
    float _posShow;
    float _posHEnd;

    void _ShowAnim()
    {
        // Puts the incoming content back at the start offset, because after an earlier swap it may
        // still sit at the exit position.
        _contentHidden.localPosition = new Vector3(_posHStart, _contentHidden.localPosition.y, 0);
        // Tabs stay disabled until the slide ends, so a second switch cannot refill a content
        // while it is still moving or before the roles swap.
        buttonLight.interactable = false;
        buttonMiddle.interactable = false;
        buttonHeavy.interactable = false;
        buttonSuper.interactable = false;
        buttonSkill.interactable= false;
        buttonTurret.interactable= false;

        // Stops any tween still running on this GameObject before a new one starts.
        iTween.Stop(gameObject);
        // Tweens a value from 0 to 1 over 0.2 seconds, ignoring time scale; iTween calls _OnUpdate
        // and _OnAnimComplete on this GameObject by method name.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.2f,"ignoretimescale",true, "onupdate", "_OnUpdate", "oncomplete", "_OnAnimComplete"));


    }
    void _OnAnimComplete()
    {
        buttonLight.interactable = true;
        buttonMiddle.interactable = true;
        buttonHeavy.interactable = true;
        buttonSuper.interactable = true;
        buttonSkill.interactable = true;
        buttonTurret.interactable = true;

        // After the swap, the content that just slid in counts as shown, and the one that left
        // becomes the next fill target.
        var temp = _contentShown;
        _contentShown = _contentHidden;
        _contentHidden = temp;
    }
    void _OnUpdate(float v)
    {
        // Both contents move by the same amount. With a width of 800 and v = 0.5, the incoming one
        // is at 400 and the outgoing one is at -400.
        float posHidden = Mathf.Lerp(_posHStart, _posShow, v);
        float posShown = Mathf.Lerp(_posShow, _posHEnd, v);
        _contentHidden.localPosition = new Vector3(posHidden, _contentHidden.localPosition.y, 0);
        _contentShown.localPosition = new Vector3(posShown, _contentShown.localPosition.y, 0);
    }

    void _SetContent(RectTransform c)
    {

        // Expects c to have at least as many children as there are entries, since GetChild throws
        // for an index past the end; children beyond the list are deactivated.
        int i = 0;
        for (i = 0; i < __researchs.Count; i++)
        {
            c.transform.GetChild(i).gameObject.SetActive(true);
            c.transform.GetChild(i).GetComponent<VSResearchItemPanel>().Init(__researchs[i]);
        }
        for (; i < c.transform.childCount; i++)
        {
            c.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


}
