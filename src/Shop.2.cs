/*
 * Runs one shop offer by pairing the static InfoShop config with the saved DataShopRecord. It
 * builds, by reflection from configured type names, one refresh controller that gates availability
 * and a set of purchase controllers that grant rewards. Purchase charges money or bill at once, or
 * starts an in-app purchase or rewarded video whose result arrives later through the callbacks. On
 * success the refresh controller runs first, then each purchase controller in order; on failure
 * only the purchase controllers are told. inPurchase blocks new attempts while a result is pending
 * and clears itself after 10 seconds.
 */
using System;
using UnityEngine;

public class Shop
{
    /// <summary>
    /// Loads the saved record by shop name and creates the controllers. valid becomes false when
    /// the refresh controller name is empty, a controller fails to create or initialize, or no
    /// purchase controllers are configured. A failed refresh controller stays null, and
    /// PurharseCheck, IsShow and IsEnable then report false.
    /// </summary>
    public Shop(InfoShop infoShop)
    {
        this.infoShop = infoShop;
        this.dataShop = VSWorldData.shopList.Get(infoShop.name);
        if (infoShop.infoRefreshController == null || infoShop.infoRefreshController.name == string.Empty)
        {
            this.valid = false;
            return;
        }
        else
        {
            try
            {
                // Type.GetType with a bare name searches only the calling assembly and the core
                // library, so the config holds plain class names such as "RefreshCountRecover"; an
                // unknown name makes CreateInstance throw and lands in the catch.
                this.refreshController = (ShopRefreshController)Activator.CreateInstance(Type.GetType(infoShop.infoRefreshController.name));
                this.refreshController.Init(infoShop.infoRefreshController, infoShop, this.dataShop);
            }
            catch (Exception ex)
            {
                this.valid = false;
                this.refreshController = null;
                Debug.LogError("Shop: create ShopRefreshController fail: " + infoShop.name + "\n" + ex.Message);
            }
        }
        if (infoShop.infoPurchaseControllers != null && infoShop.infoPurchaseControllers.Length > 0)
        {
            this.purchaseControllers = new ShopPurchaseController[infoShop.infoPurchaseControllers.Length];
            for (int i = 0; i < infoShop.infoPurchaseControllers.Length; i++)
            {
                try
                {
                    this.purchaseControllers[i] = (ShopPurchaseController)Activator.CreateInstance(Type.GetType(infoShop.infoPurchaseControllers[i].name));
                    this.purchaseControllers[i].Init(infoShop.infoPurchaseControllers[i], infoShop, this.dataShop);
                }
                catch (Exception ex)
                {
                    this.valid = false;
                    // The failing slot is left null and the loop goes on with the remaining
                    // controllers.
                    this.purchaseControllers[i] = null;
                    Debug.LogError("Shop: create ShopPurchaseController fail: " + infoShop.name + "\n" + ex.Message);
                }
            }
        }
        else
        {
            this.valid = false;
        }
    }
    /// <summary>
    /// Checks in order that a refresh controller exists, no external purchase is pending, the
    /// refresh controller is ready, and the balance covers the price for money or bill costs; IAP
    /// and video offers skip the balance check. errorMsg holds the first failure's text and stays
    /// empty when the refresh controller is missing.
    /// </summary>
    public bool PurharseCheck(out string errorMsg)
    {
        errorMsg = string.Empty;
        if (this.refreshController == null)
        {
            return false;
        }
        if (this.inPurchase)
        {
            errorMsg = CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "InPurchasing");
            return false;
        }
        // IsReady sets errorMsg itself, so its message passes through unchanged.
        if (!this.refreshController.IsReady(out errorMsg))
        {
            return false;
        }
        CostType costType = this.infoShop.costType;
        int price = this.infoShop.price;
        if (costType == CostType.Money)
        {
            if (!VSWorldData.account.CheckCost(AccountType.Money, price))
            {
                errorMsg = CibaLocalization.GetUI("NoEnoughMoney");
                return false;
            }
        }
        else if (costType == CostType.Bill)
        {
            if (!VSWorldData.account.CheckCost(AccountType.Bill, price))
            {
                errorMsg = CibaLocalization.GetUI("NoEnoughBill");
                return false;
            }
        }
        errorMsg = string.Empty;
        return true;
    }
    /// <summary>
    /// Money and bill costs settle right away: a successful charge runs the success chain, and a
    /// failed charge calls OnPurchaseFail on each purchase controller. IAP and non-VIP video
    /// purchases only mark the purchase as pending, and their results come through the callbacks
    /// below. VIP players get the video reward at once without an ad.
    /// </summary>
    public void Purchase()
    {
        CostType costType = this.infoShop.costType;
        int price = this.infoShop.price;
        if (costType == CostType.Money)
        {
            if (VSWorldData.account.Cost(AccountType.Money, price, true))
            {
                // The refresh controller updates its bookkeeping before each purchase controller
                // grants its reward.
                this.refreshController.OnPurchaseSucc();
                int i = 0;
                while (i < this.purchaseControllers.Length)
                {
                    this.purchaseControllers[i].OnPurchaseSucc();
                    i++;
                }
            }
            else
            {
                int j = 0;
                while (j < this.purchaseControllers.Length)
                {
                    this.purchaseControllers[j].OnPurchaseFail();
                    j++;
                }
            }
            return;
        }
        if (costType == CostType.Bill)
        {
            if (VSWorldData.account.Cost(AccountType.Bill, price, true))
            {
                this.refreshController.OnPurchaseSucc();
                int k = 0;
                while (k < this.purchaseControllers.Length)
                {
                    this.purchaseControllers[k].OnPurchaseSucc();
                    k++;
                }
            }
            else
            {
                int l = 0;
                while (l < this.purchaseControllers.Length)
                {
                    this.purchaseControllers[l].OnPurchaseFail();
                    l++;
                }
            }
            return;
        }
        if (costType == CostType.IAP || costType == CostType.IAPConsume)
        {
            // While set, PurharseCheck refuses, until a store callback clears it or
            // OnFrameUpdate's 10-second timer runs out.
            this.inPurchase = true;
            this.inPurchaseTimer = 10f;
            string productID = this.infoShop.productId;
            CibaAppTool.IAPPurchase(productID);
            return;
        }
        if (costType == CostType.VideoReward)
        {
            if (!VSWorldData.info.isVip)
            {
                this.inPurchase = true;
                this.inPurchaseTimer = 10f;
                // Only the rewarded-video callback is registered; the other handlers are passed as
                // null.
                CibaAppTool.AutoAdsInit(new AdsVideoRewarded(this.OnVideoReward), null, null, null);
                CibaAppTool.AutoAdsShowVideo();
            }
            else
            {
                this.refreshController.OnPurchaseSucc();
                for (int m = 0; m < this.purchaseControllers.Length; m++)
                {
                    this.purchaseControllers[m].OnPurchaseSucc();
                }
            }
        }
    }
    /// <summary>
    /// Runs the success chain when the ad reports a reward; type and amount are ignored and
    /// costType is not checked.
    /// </summary>
    public void OnVideoReward(string type, int amount)
    {
        this.inPurchase = false;
        this.refreshController.OnPurchaseSucc();
        for (int i = 0; i < this.purchaseControllers.Length; i++)
        {
            this.purchaseControllers[i].OnPurchaseSucc();
        }
    }
    /// <summary>
    /// Acts only for a non-consumable IAP offer with a matching product id, so a callback for
    /// another product leaves this shop untouched.
    /// </summary>
    public void OnProductPaySucc(string productName)
    {
        if (this.infoShop.costType != CostType.IAP || productName != this.infoShop.productId)
        {
            return;
        }
        this.inPurchase = false;
        this.refreshController.OnPurchaseSucc();
        for (int i = 0; i < this.purchaseControllers.Length; i++)
        {
            this.purchaseControllers[i].OnPurchaseSucc();
        }
    }
    /// <summary>
    /// Same as OnProductPaySucc, but for consumable IAP offers.
    /// </summary>
    public void OnProductConsumeSucc(string productName)
    {
        if (this.infoShop.costType != CostType.IAPConsume || productName != this.infoShop.productId)
        {
            return;
        }
        this.inPurchase = false;
        this.refreshController.OnPurchaseSucc();
        for (int i = 0; i < this.purchaseControllers.Length; i++)
        {
            this.purchaseControllers[i].OnPurchaseSucc();
        }
    }
    /// <summary>
    /// Clears the pending state and reports failure to the purchase controllers only; the refresh
    /// controller is not called, so neither counts nor boughtCount change.
    /// </summary>
    public void OnProductPayFail(string productName)
    {
        if (this.infoShop.costType != CostType.IAP || productName != this.infoShop.productId)
        {
            return;
        }
        this.inPurchase = false;
        for (int i = 0; i < this.purchaseControllers.Length; i++)
        {
            this.purchaseControllers[i].OnPurchaseFail();
        }
    }
    public void OnProductConsumeFail(string productName)
    {
        if (this.infoShop.costType != CostType.IAPConsume || productName != this.infoShop.productId)
        {
            return;
        }
        this.inPurchase = false;
        for (int i = 0; i < this.purchaseControllers.Length; i++)
        {
            this.purchaseControllers[i].OnPurchaseFail();
        }
    }
    /// <summary>
    /// Requires a non-null refreshController.
    /// </summary>
    public void OnTimeUpdate(DateTime timeNow)
    {
        this.refreshController.OnTimeUpdate(timeNow);
    }
    /// <summary>
    /// Counts the pending timeout down by frame time. After 10 seconds without a callback,
    /// inPurchase clears so the player can retry; a late success callback still grants the purchase
    /// because the callbacks do not check inPurchase.
    /// </summary>
    public void OnFrameUpdate()
    {
        if (this.inPurchase && this.inPurchaseTimer > 0f)
        {
            this.inPurchaseTimer -= Time.deltaTime;
            if (this.inPurchaseTimer <= 0f)
            {
                this.inPurchase = false;
            }
        }
    }
    public bool IsRecommmend()
    {
        return this.infoShop.isRecommend;
    }
    public bool IsShow()
    {
        return !(this.refreshController == null) && this.refreshController.IsShow();
    }
    public string GetStateDesc()
    {
        if (this.refreshController == null)
        {
            return string.Empty;
        }
        return this.refreshController.GetStateDesc();
    }
    public string GetCornerMark()
    {
        if (this.refreshController == null)
        {
            return string.Empty;
        }
        return this.refreshController.GetCornerMark();
    }
    public bool IsEnable()
    {
        return !(this.refreshController == null) && this.refreshController.IsEnable();
    }
    /// <summary>
    /// Video offers read "Get" for VIPs, who skip the ad in Purchase, and "ViewViedo" for everyone
    /// else; every other cost type reads "Buy".
    /// </summary>
    public string GetButtonTitle()
    {
        if (this.infoShop.costType == CostType.VideoReward)
        {
            if (VSWorldData.info.isVip)
            {
                return CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "Get");
            }
            return CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "ViewViedo");
        }
        else
        {
            return CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "Buy");
        }
    }
    public DataShopRecord dataShop;
    public InfoShop infoShop;
    /// <summary>
    /// Starts true and can only be lowered, which happens in the constructor.
    /// </summary>
    public bool valid = true;
    public bool inPurchase;
    /// <summary>
    /// Seconds left before a pending purchase is given up; Purchase sets it to 10 when an external
    /// purchase starts.
    /// </summary>
    private float inPurchaseTimer;
    private ShopRefreshController refreshController;
    private ShopPurchaseController[] purchaseControllers;
}
