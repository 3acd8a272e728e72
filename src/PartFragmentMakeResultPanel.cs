/*
 * Creates a random part of the given type and stores it in the warehouse at once. A quarter-second
 * progress bar then plays, after which the view switches to the info panel, which shows the part
 * with a sell button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartFragmentMakeResultPanel : MonoBehaviour
{
    public PartInfoPanel panelPartInfo;//制造结果面板

    public GameObject goMakeProgressPanel;//制造进度面板
    public GameObject goPartInfoPanel;//制造物品信息展示面板

    public Image imageProgress;//制造进度条

    PartData _partData;

    PartFragmentMakeView _mainView;

    PartInfoOperButtonInfo[] _buttonInfo;

    /// <summary>
    /// True from StartCreate until the progress tween completes.
    /// </summary>
    public bool inCreating;

    public void Init(PartFragmentMakeView mainPanel)
    {
        _mainView = mainPanel;
    }

    void Awake()
    {
        _buttonInfo = new PartInfoOperButtonInfo[] {
            new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post)
        };
    }

    public void StartCreate(PartFragmentType type)
    {
        // Stops an earlier run without completing it, so an older part is not shown over this one.
        DOTween.Kill(this, false);

        goMakeProgressPanel.SetActive(true);
        goPartInfoPanel.SetActive(false);

        // The part is stored before the animation, so it is kept even if the panel is closed
        // early.
        _partData = PartRandom.CreatePart(type);
        VSWorldData.partWarehouse.AddPart(_partData, true);

        inCreating = true;

        DOVirtual.Float(0f, 1f, 0.25f, f =>
        {
            // The bar starts 0.2 full. The 0.2 offset makes the value reach 1 at about 0.8 of the
            // tween, and the fill holds at full after that.
            imageProgress.fillAmount = f + 0.2f;
        })
        .SetUpdate(true)
        .OnComplete(() =>
        {
            inCreating = false;
            goPartInfoPanel.SetActive(true);
            goMakeProgressPanel.SetActive(false);

            panelPartInfo.ShowWithGrid(_partData, null, _buttonInfo );
        })
        .SetId(this);
    }
    
    void OperButton_OnClickSell_Post(PartInfoOperButton button)
    {
        // After a sale the panel is emptied and shows no buttons.
        panelPartInfo.ShowEmpty(new PartInfoOperButtonInfo[0]);
    }
}
