/*
 * Shows the money, production-point and fragment costs of making one part of the fragment type in
 * `type`, and runs the make. Each cost turns red when the player holds too little. A click
 * re-checks the three resources and that no progress animation is running. It then deducts the
 * costs, creates a random part, adds it to the warehouse at once and starts the progress panel.
 * When that animation ends, the new part is shown in a popup above the frame and the button comes
 * back. `type` is cast to int to index three cost arrays in the config, so each array needs an
 * entry at that index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartFragmentMakeItemFrame : MonoBehaviour
{
    public PartFragmentType type;

    public Text textMoney;//零件制造金钱消耗
    public Text textProductPoint;//零件制造制造点消耗
    public Text textFragment;//零件制造零件碎片消耗

    public CibaButton buttonCreate;//制造按钮

    public PartFragmentMakeProgress panelMakeProgress;//制造进度面板

    /// <summary>
    /// Colours captured in Awake, so UpdateState can switch each text between red and its own
    /// colour.
    /// </summary>
    Color _colorOrignMoney;
    Color _colorOrignProductPoint;
    Color _colorOrignFragment;

    /// <summary>
    /// Part made by the last click. It is kept from OnClickCreate until OnCompleteMake, so the
    /// popup shows the same part that was stored.
    /// </summary>
    PartData _partData;

    PartFragmentMakeView _mainView;
    PartInfoOperButtonInfo[] _buttonInfo;


    // Use this for initialization
    void Awake()
    {
        _colorOrignMoney = textMoney.color;
        _colorOrignProductPoint = textProductPoint.color;
        _colorOrignFragment = textFragment.color;

        // OnCheckCreate is passed next to the click handler; it is the same test UpdateState uses
        // for `interactable`.
        buttonCreate.AddListener(OnClickCreate, OnCheckCreate, null);
        buttonCreate.clickAudio = VSAudio.UIDriverBuild;

        // Buttons for the result popup. Both the sell entry's callback and Close only hide the
        // popup.
        _buttonInfo = new PartInfoOperButtonInfo[] {
            new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post),
            new PartInfoOperButtonInfo()
            {
                name = "Close",
                onClick = OperButton_OnClickClose
            }
        };
    }

    void OperButton_OnClickSell_Post(PartInfoOperButton button)
    {
        PartInfoPopupWindow.Hide();
    }

    void OperButton_OnClickClose(PartInfoOperButton button)
    {
        PartInfoPopupWindow.Hide();
    }

    // Use this for initialization
    void Start()
    {
        // Only the fixed costs are written here. The fragment text includes the current holding,
        // which changes, so UpdateState writes it on every enable.
        textMoney.text = VSConfig._.partCreateMoneyCost[(int)type].ToString();
        textProductPoint.text = VSConfig._.partCreateProductPointCost[(int)type].ToString();
    }

    void OnEnable()
    {
        UpdateState();
    }

    public void Init(PartFragmentMakeView mainView)
    {
        _mainView = mainView;
    }


    public void UpdateState()
    {
        // The cost comes first, then the holding. For a cost of 10 and a holding of 4 the text
        // reads "10/4" and turns red.
        textFragment.text = VSConfig._.partCreateFragmentCost[(int)type] + "/" + VSWorldData.partFragment.Get(type);
        if (VSWorldData.partFragment.Get(type) >= VSConfig._.partCreateFragmentCost[(int)type])
        {
            textFragment.color = _colorOrignFragment;
        }
        else
        {
            textFragment.color = Color.red;
        }

        if (VSWorldData.account.money >= VSConfig._.partCreateMoneyCost[(int)type])
        {
            textMoney.color = _colorOrignMoney;
        }
        else
        {
            textMoney.color = Color.red;
        }

        if (VSWorldData.account.productPoint >= VSConfig._.partCreateProductPointCost[(int)type])
        {
            textProductPoint.color = _colorOrignProductPoint;
        }
        else
        {
            textProductPoint.color = Color.red;
        }

        // The null argument is ignored by OnCheckCreate.
        buttonCreate.interactable = OnCheckCreate(null);
    }

    void Update()
    {
        buttonCreate.UpdateState();
    }
    void OnClickCreate(CibaButton b)
    {
        if (OnCheckCreate(null))
        {
            // Costs are deducted and the part is stored before the animation starts. The part is
            // already in the warehouse while the progress bars run.
            VSWorldData.account.Cost(AccountType.Money, VSConfig._.partCreateMoneyCost[(int)type], false);
            VSWorldData.account.Cost(AccountType.ProductPoint, VSConfig._.partCreateProductPointCost[(int)type], true);
            VSWorldData.partFragment.Cost(type, VSConfig._.partCreateFragmentCost[(int)type], true);

            _partData = PartRandom.CreatePart(type);
            VSWorldData.partWarehouse.AddPart(_partData, true);

            panelMakeProgress.StartMake(OnCompleteMake);

            // The button is hidden during the animation. `inMaking` in OnCheckCreate also refuses
            // a second make.
            buttonCreate.gameObject.SetActive(false);

            UpdateState();
        }
    }

    void OnCompleteMake()
    {
        // The popup is anchored at the frame's position, raised by half the frame's rect height.
        PartInfoPopupWindow
            .Show((Vector2)(transform.position + new Vector3(0f, (transform as RectTransform).rect.height / 2f)), true)
        .ShowWithGrid(_partData, null, _buttonInfo);

        buttonCreate.gameObject.SetActive(true);

        buttonCreate.UpdateState();
    }

    /// <summary>
    /// Returns false at the first shortfall or while the progress panel is running. The order of
    /// the tests does not change the result.
    /// </summary>
    bool OnCheckCreate(CibaButton b)
    {
        if (VSWorldData.partFragment.Get(type) < VSConfig._.partCreateFragmentCost[(int)type])
            return false;
        if (VSWorldData.account.money < VSConfig._.partCreateMoneyCost[(int)type])
            return false;
        if (VSWorldData.account.productPoint < VSConfig._.partCreateProductPointCost[(int)type])
            return false;
        if (panelMakeProgress.inMaking)
            return false;

        return true;
    }
}
