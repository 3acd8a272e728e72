/*
 * Shows one Shop offer as a UI row and routes its buy and description buttons. Init wires the
 * buttons, collects every controller parameter under "ControllerName.key" for localized text
 * substitution, and fills the name, icon, state, corner mark, price and button title. Update
 * re-reads the state text, corner mark and enabled state every frame, so countdowns and counts
 * stay current. A buy click repeats the shop's check, optionally asks for confirmation, then calls
 * Shop.Purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VSShopItem3 : MonoBehaviour
{
    public Text textName;
    public Text textState;
    public Text textPrice;
    public Text textCornerMark;
    public Image imageIcon;
    public GameObject panelRecommend;
    public CibaButton buttonBuy;
    public Button buttonDesc;
    public Image recommend;
    private Shop shop;
    /// <summary>
    /// Keys take the form "RefreshCountRecover.maxCountVip"; the dictionary is filled once in Init
    /// and used for both name and description formatting.
    /// </summary>
    private Dictionary<string, string> attrDict = new Dictionary<string, string>();
    public void Init(Shop shop)
    {
        // OnBuyCheck writes its failure text into button.errorMsg, which OnBuyError then displays.
        this.buttonBuy.AddListener(new Action<CibaButton>(this.OnBuyClick), new Func<CibaButton, bool>(this.OnBuyCheck), new Action<CibaButton>(this.OnBuyError));
        this.buttonDesc.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnDescClick));
        this.shop = shop;
        foreach (KeyValuePair<string, string> current in shop.infoShop.infoRefreshController)
        {
            try
            {
                // Add throws on a duplicate key, and the empty catch keeps the first value and
                // moves on.
                this.attrDict.Add(shop.infoShop.infoRefreshController.name + "." + current.Key, current.Value);
            }
            catch (Exception)
            {
            }
        }
        for (int i = 0; i < shop.infoShop.infoPurchaseControllers.Length; i++)
        {
            foreach (KeyValuePair<string, string> current2 in shop.infoShop.infoPurchaseControllers[i])
            {
                try
                {
                    this.attrDict.Add(shop.infoShop.infoPurchaseControllers[i].name + "." + current2.Key, current2.Value);
                }
                catch (Exception)
                {
                }
            }
        }
        this.panelRecommend.SetActive(shop.infoShop.isRecommend);
        this.textName.text = CibaLocalization.Format(CibaLocalization.LocateType.Out2, "Shop", shop.infoShop.name, this.attrDict);
        // Tries GUI/ShopIcon/ first, then falls back to treating the icon value as a full
        // Resources path.
        this.imageIcon.sprite = Resources.Load<Sprite>("GUI/ShopIcon/" + shop.infoShop.icon);
        if (this.imageIcon.sprite == null)
        {
            this.imageIcon.sprite = Resources.Load<Sprite>(shop.infoShop.icon);
        }
        this.textState.text = shop.GetStateDesc();
        // An empty state description hides the label, and Update shows it again once text appears.
        if (this.textState.text == string.Empty)
        {
            this.textState.gameObject.SetActive(false);
        }
        this.textCornerMark.text = shop.GetCornerMark();
        // IsRecommmend returns infoShop.isRecommend, the same flag that drives panelRecommend
        // above.
        if (shop.IsRecommmend())
        {
            this.recommend.gameObject.SetActive(true);
        }
        // Money and bill prices use their colored formats, and any other cost type, such as IAP,
        // uses CurrencyText.
        if (shop.infoShop.price > 0)
        {
            if (shop.infoShop.costType == CostType.Money)
            {
                this.textPrice.text = CibaLocalization.Format("MoneyTextColored", new object[]
                {
                    shop.infoShop.price
                });
            }
            else if (shop.infoShop.costType == CostType.Bill)
            {
                this.textPrice.text = CibaLocalization.Format("BillTextColored", new object[]
                {
                    shop.infoShop.price
                });
            }
            else
            {
                this.textPrice.text = CibaLocalization.Format(CibaLocalization.LocateType.Out2, "Default", "CurrencyText", new object[]
                {
                    shop.infoShop.price
                });
            }
        }
        else
        {
            this.textPrice.gameObject.SetActive(false);
        }
        // Overrides the visibility set above: the price shows only when it is positive and the
        // offer is enabled.
        this.textPrice.gameObject.SetActive(shop.infoShop.price > 0 && shop.IsEnable());
        this.buttonBuy.textTitle.text = shop.GetButtonTitle();
        this.buttonBuy.UpdateState();
    }
    /// <summary>
    /// A hidden item deactivates itself once, so Update stops running and IsShow is not checked
    /// again.
    /// </summary>
    private void Start()
    {
        if (!this.shop.IsShow())
        {
            base.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Polls every frame and calls SetActive only when the visible state actually changes.
    /// </summary>
    private void Update()
    {
        this.textState.text = this.shop.GetStateDesc();
        if (this.textState.text != string.Empty)
        {
            if (!this.textState.gameObject.activeSelf)
            {
                this.textState.gameObject.SetActive(true);
            }
        }
        else if (this.textState.gameObject.activeSelf)
        {
            this.textState.gameObject.SetActive(false);
        }
        // A disabled offer, such as a one-time item already bought, hides both its price and its
        // buy button.
        if (this.shop.IsEnable())
        {
            if (!this.textPrice.gameObject.activeSelf && this.shop.infoShop.price > 0)
            {
                this.textPrice.gameObject.SetActive(true);
            }
            if (!this.buttonBuy.gameObject.activeSelf)
            {
                this.buttonBuy.gameObject.SetActive(true);
            }
        }
        else
        {
            if (this.textPrice.gameObject.activeSelf)
            {
                this.textPrice.gameObject.SetActive(false);
            }
            if (this.buttonBuy.gameObject.activeSelf)
            {
                this.buttonBuy.gameObject.SetActive(false);
            }
        }
        this.textCornerMark.text = this.shop.GetCornerMark();
        // UpdateState is skipped while the button is hidden.
        if (this.buttonBuy.gameObject.activeSelf)
        {
            this.buttonBuy.UpdateState();
        }
    }
    private bool OnBuyCheck(CibaButton button)
    {
        return this.shop.PurharseCheck(out button.errorMsg);
    }
    /// <summary>
    /// Pops the message up at the button; a null or empty message, as when the refresh controller
    /// is missing, shows nothing.
    /// </summary>
    private void OnBuyError(CibaButton button)
    {
        if (button.errorMsg != null && button.errorMsg != string.Empty)
        {
            Vector2 popupWorldPoint = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0f, 1f), 0f);
            CibaPopupTextWindow.ShowMsg(button.errorMsg, popupWorldPoint);
        }
    }
    /// <summary>
    /// Repeats the purchase check so an offer that became unavailable is not bought. With
    /// showConfirmBox, the description plus ConfirmPurchase is shown and Shop.Purchase runs only on
    /// the CONFIRM exit; otherwise the purchase runs at once.
    /// </summary>
    public void OnBuyClick(CibaButton button)
    {
        if (!this.shop.PurharseCheck(out button.errorMsg))
        {
            return;
        }
        if (this.shop.infoShop.showConfirmBox)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
            ((CibaModalDialog)CibaModalDialogManager.Show_MessageBoxYesNo().ShowMsgWithText(CibaLocalization.Format(CibaLocalization.LocateType.Out2, "ShopDesc", this.shop.infoShop.name, this.attrDict) + "\n" + CibaLocalization.GetUI("ConfirmPurchase")).ShowYes("ButtonBuy").ShowNo("ButtonCancel")).SetExitCallback(ModalDialogExitCode.CONFIRM, new ModalDialogExitCallback(this.shop.Purchase));
            return;
        }
        this.shop.Purchase();
    }
    /// <summary>
    /// Shows the same localized, parameter-substituted description that the confirmation box uses.
    /// </summary>
    public void OnDescClick()
    {
        Vector2 popupWorldPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.buttonDesc.transform as RectTransform, new Vector2(0f, 1.25f), 0f);
        CibaPopupTextWindow.ShowMsg(CibaLocalization.Format(CibaLocalization.LocateType.Out2, "ShopDesc", this.shop.infoShop.name, this.attrDict), popupWorldPoint);
    }
}
