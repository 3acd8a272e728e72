/*
 * Limits an offer to a count of purchases that regenerates with network time. curCount in the shop
 * record drops by one per purchase and rises by one for each recoverMinutes elapsed since
 * lastTime, up to maxCountVip or maxCountNormal depending on VIP status. Without network time
 * nothing is credited and purchase is refused.
 */
using System;
using UnityEngine;

public class RefreshCountRecover : ShopRefreshController
{
    /// <summary>
    /// These defaults are overwritten in Init, where a parameter missing from the config yields 0.
    /// </summary>
    private int maxCountNormal = 1;
    private int maxCountVip = 6;
    private int recoverMinutes = 30;
    public override void Init(InfoControllerParam p, InfoShop infoShop, DataShopRecord dataShop)
    {
        base.Init(p, infoShop, dataShop);
        maxCountNormal = p.GetInt("maxCountNormal", 0);
        maxCountVip = p.GetInt("maxCountVip", 0);
        recoverMinutes = p.GetInt("recoverMinutes", 0);
        CheckTime();
    }
    /// <summary>
    /// Seeds lastTime with the current network time when none is stored, so recovery has a starting
    /// point.
    /// </summary>
    private void CheckTime()
    {
        if (!CibaNetworkTime.isStateOK)
        {
            return;
        }
        DateTime dateTime = this.dataShop.dataFields.GetDateTime("lastTime", CibaNetworkTime.NO_INIT_DATETIME);
        if (CibaNetworkTime.IsNoInitTime(dateTime))
        {
            dateTime = CibaNetworkTime.time;
            this.dataShop.dataFields.Set("lastTime", dateTime);
            VSWorldData.shopList.Save();
        }
    }
    /// <summary>
    /// Returns the time left in the current period as mm:ss: with lastTime 10:00, 30 minutes and
    /// now 10:17:30, 750 s remain, shown as "12:30"; returns "--:--" without network time or once
    /// the period is overdue.
    /// </summary>
    public string GetTimer()
    {
        if (!CibaNetworkTime.isStateOK)
        {
            return "--:--";
        }
        CheckTime();
        DateTime dateTime = this.dataShop.dataFields.GetDateTime("lastTime", CibaNetworkTime.NO_INIT_DATETIME);
        DateTime dateTime2 = CibaNetworkTime.time;
        DateTime d = dateTime.AddMinutes((double)this.recoverMinutes);
        TimeSpan timeSpan = d.Subtract(dateTime2);
        long num = (long)timeSpan.TotalSeconds;
        if (num < 0L)
        {
            return "--:--";
        }
        long num2 = num / 60L;
        return num2.ToString("D2") + ":" + (num % 60L).ToString("D2");
    }
    /// <summary>
    /// Shows the countdown only while below the maximum; at the maximum the empty string hides the
    /// state label.
    /// </summary>
    public override string GetStateDesc()
    {
        int num;
        if (VSWorldData.info.isVip)
        {
            num = maxCountVip;
        }
        else
        {
            num = maxCountNormal;
        }
        int @int = this.dataShop.dataFields.GetInt("curCount", 0);
        if (@int >= num)
        {
            return string.Empty;
        }
        return CibaLocalization.Format(CibaLocalization.LocateType.Out2, "Default", "RefreshTimerText", new object[]
        {
            this.GetTimer()
        });
    }
    /// <summary>
    /// For example, "2/6" for a VIP with two purchases available.
    /// </summary>
    public override string GetCornerMark()
    {
        int num;
        if (VSWorldData.info.isVip)
        {
            num = maxCountVip;
        }
        else
        {
            num = maxCountNormal;
        }
        int @int = this.dataShop.dataFields.GetInt("curCount", 0);
        return @int + "/" + num;
    }
    public override bool IsShow()
    {
        return true;
    }
    /// <summary>
    /// Needs network time and a positive count; a negative stored count is reset to 0 here but not
    /// saved.
    /// </summary>
    public override bool IsReady(out string errorMsg)
    {
        if (!CibaNetworkTime.isStateOK)
        {
            errorMsg = CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "NetworkError");
            return false;
        }
        int @int = this.dataShop.dataFields.GetInt("curCount", 0);
        if (@int <= 0)
        {
            if (@int < 0)
            {
                this.dataShop.dataFields.Set("curCount", 0);
            }
            errorMsg = CibaLocalization.Get(CibaLocalization.LocateType.Out2, "Default", "NotRecovered");
            return false;
        }
        errorMsg = string.Empty;
        return true;
    }
    /// <summary>
    /// Credits whole elapsed periods and moves lastTime forward by exactly those periods, so
    /// leftover time carries over: count 1 of 6, recoverMinutes 30 and 75 minutes elapsed give 2
    /// periods, count 3 and lastTime moved 60 minutes. Periods beyond the maximum are dropped but
    /// still advance lastTime.
    /// </summary>
    public override void OnTimeUpdate(DateTime timeNow)
    {
        if (!CibaNetworkTime.isStateOK)
        {
            return;
        }
        CheckTime();
        DateTime dateTime = this.dataShop.dataFields.GetDateTime("lastTime", CibaNetworkTime.NO_INIT_DATETIME);
        int num;
        if (VSWorldData.info.isVip)
        {
            num = maxCountVip;
        }
        else
        {
            num = maxCountNormal;
        }
        int num2 = this.dataShop.dataFields.GetInt("curCount", 0);
        if (num2 < num)
        {
            int num3 = Mathf.FloorToInt((float)timeNow.Subtract(dateTime).TotalMinutes / (float)this.recoverMinutes);
            if (num3 > 0)
            {
                num2 += num3;
                if (num2 > num)
                {
                    num2 = num;
                }
                dateTime = dateTime.AddMinutes((double)(num3 * this.recoverMinutes));
                this.dataShop.dataFields.Set("curCount", num2);
                this.dataShop.dataFields.Set("lastTime", dateTime);
                VSWorldData.shopList.Save();
            }
        }
    }
    /// <summary>
    /// Consumes one count. If the count was at the maximum, recovery had been idle, so lastTime
    /// restarts at now; the base call then raises boughtCount and saves the shop list, which
    /// persists these fields as well.
    /// </summary>
    public override void OnPurchaseSucc()
    {
        int @int = this.dataShop.dataFields.GetInt("curCount", 0);
        int num;
        if (VSWorldData.info.isVip)
        {
            num = maxCountVip;
        }
        else
        {
            num = maxCountNormal;
        }
        if (@int >= num)
        {
            this.dataShop.dataFields.Set("lastTime", CibaNetworkTime.time);
        }
        @int--;
        if (@int < 0)
        {
            @int = 0;
        }
        this.dataShop.dataFields.Set("curCount", @int);
        base.OnPurchaseSucc();
    }
}
