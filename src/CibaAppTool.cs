using System;
using UnityEngine.Advertisements;

/// <summary>
/// The game's door to the platform: in-app purchases through the channel that Data/Define/ChlCfg
/// names, rewarded video ads, and the system's messages.
/// </summary>
public class CibaAppTool
{
    public static CibaSystemUtils systemUtils = new CibaSystemUtils();

    static CibaChlCfg _chlCfg;
    static CibaIAPBase _iap;
    static AdsVideoRewarded _videoCallback;
    static AdsLoadFailDelegate _videoFailCallback;
    static Action _videoSkipCallback;
    static Action _videoCloseCallback;

    /// <summary>
    /// Creates the channel once; each later call hands it new products and callbacks.
    /// </summary>
    public static void IAPInit(CibaIAPInitParams p)
    {
        if (_iap == null)
        {
            _chlCfg = CibaChlCfg.Load();
            _iap = (CibaIAPBase)Activator.CreateInstance(Type.GetType(_chlCfg.iapParams.name));
        }
        _iap.Init(_chlCfg, p);
    }

    public static void IAPPurchase(string productID)
    {
        if (_iap != null)
        {
            _iap.Purchase(productID);
        }
    }

    /// <summary>
    /// Sets the callbacks of the next video: rewarded when it was watched, failed with the ads
    /// SDK's message, skipped, and closed after any of them.
    /// </summary>
    public static void AutoAdsInit(AdsVideoRewarded videoCallback = null, AdsLoadFailDelegate videoFailCallback = null, Action videoSkipCallback = null, Action videoCloseCallback = null)
    {
        _videoCallback = videoCallback;
        _videoFailCallback = videoFailCallback;
        _videoSkipCallback = videoSkipCallback;
        _videoCloseCallback = videoCloseCallback;
    }

    public static void AutoAdsShowVideo()
    {
        Advertisement.ShowRewardedVideo((bool watched) =>
        {
            if (watched)
            {
                _videoCallback?.Invoke("video", 1);
            }
            else
            {
                _videoSkipCallback?.Invoke();
            }
            _videoCloseCallback?.Invoke();
        }, (string msg) =>
        {
            _videoFailCallback?.Invoke(msg);
            _videoCloseCallback?.Invoke();
        });
    }
}
