/*
 * Makes an offer purchasable once. After the first success raises boughtCount, the offer stays
 * shown but is disabled, shows "Bought" as its state and fails the ready check with that same
 * message.
 */
using System;
using UnityEngine;

public class RefreshOneTime : ShopRefreshController
{
    public override string GetStateDesc()
    {
        if (this.dataShop.boughtCount > 0)
        {
            return CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "Bought");
        }
        return string.Empty;
    }
    public override bool IsShow()
    {
        return true;
    }
    public override bool IsEnable()
    {
        return this.dataShop.boughtCount <= 0;
    }
    public override bool IsReady(out string errorMsg)
    {
        if (this.dataShop.boughtCount > 0)
        {
            errorMsg = CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "Bought");
            return false;
        }
        errorMsg = string.Empty;
        return true;
    }
    /// <summary>
    /// Has no timed reset, so the bought state persists.
    /// </summary>
    public override void OnTimeUpdate(DateTime time)
    {
    }
    public override void OnPurchaseSucc()
    {
        base.OnPurchaseSucc();
    }
}
