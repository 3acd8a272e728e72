/*
 * Adapts an Android in-app payment SDK to the CibaIAPBase interface. Init copies the callbacks and
 * item lists from its parameters, reads the SDK settings from the channel config and points a
 * named receiver GameObject at this instance. Only once per start does it call initSDK and init on
 * a Java handler class. Purchase stores the product id in _curBuyId and calls startPay. The
 * receiver's OnPurchaseResult string then goes to MsgPurchaseResult, which reports success or
 * failure for that stored id and clears it. Consume and Restore do nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public class IAPAiBei : CibaIAPBase
{
	private AndroidJavaClass _handler;

	/// <summary>
	/// Game product id of the purchase waiting for a result; empty means none is pending.
	/// </summary>
	private string _curBuyId = string.Empty;

	private string appName = string.Empty;
	private string appId = string.Empty;
	private string appvKey = string.Empty;
	private string paltpKey = string.Empty;
	private string merchantId = string.Empty;
	private string screenType = string.Empty;

	public IAPAiBei() : base() {}

	public override void Init(CibaChlCfg cfg, CibaIAPInitParams p)
	{
		// Consume is empty here, so the base is told that no consume step exists.
		hasConsumeAPI = false;

		onPurchaseSucc = p.onPurchaseSucc;
		onPurchaseFail = p.onPurchaseFail;
		onConsumeSucc = p.onConsumeSucc;
		onConsumeFail = p.onConsumeFail;

		items = p.items;
		consumeItems = p.consumeItems;

		if (cfg.iapParams.ContainsKey("itemsMapping")) {
			itemsMapping = cfg.iapParams["itemsMapping"].Split(',');
		}

		if (cfg.iapParams.ContainsKey("appName")) {
			appName = cfg.iapParams["appName"];
		}
		if (cfg.iapParams.ContainsKey("appId")) {
			appId = cfg.iapParams["appId"];
		}
		if (cfg.iapParams.ContainsKey("appvKey")) {
			appvKey = cfg.iapParams["appvKey"];
		}
		if (cfg.iapParams.ContainsKey("paltpKey")) {
			paltpKey = cfg.iapParams["paltpKey"];
		}
		if (cfg.iapParams.ContainsKey("merchantId")) {
			merchantId = cfg.iapParams["merchantId"];
		}
		if (cfg.iapParams.ContainsKey("screenType")) {
			screenType = cfg.iapParams["screenType"];
		}

		// Runs before the setup guards, so every Init call points the receiver at the newest
		// instance, even when the SDK is already started.
		IAPAiBeiMsgReceiver.FindOrCreate(this);

		if (iabSetup) {
			return;
		}

		if (started) {
			return;
		}

		LoadPurchaseFile();
		string startData = string.Empty;
		startData += "appName=" + appName + "\n";
		startData += "appId=" + appId + "\n";
		// appvKey and paltpKey need at least 8 characters, because Substring(0, 8) runs outside
		// the try block and would throw out of Init.
		startData += "appvKey=" + appvKey.Substring(0, 8) + "\n";
		startData += "paltpKey=" + paltpKey.Substring(0, 8) + "\n";
		startData += "merchantId=" + merchantId + "\n";
		startData += "screenType=" + screenType + "\n";
		try
		{
			_handler = new AndroidJavaClass("com.ixsarel.iap.IAppPayHandler");
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			// screenType must parse as an int. Its default of empty throws FormatException, which
			// the catch below logs, leaving iabSetup false so Purchase returns early.
			_handler.CallStatic("initSDK"
				, appName
				, appId
				, appvKey
				, paltpKey
				, merchantId
				, int.Parse(screenType));
			_handler.CallStatic("init", activity);
			// Both flags are set only after both Java calls return without throwing.
			iabSetup = true;
			started = true;
			CibaDebug.Log("IAPAiBei - Init OK");
		}
		catch (UnityException e)
		{
			CibaDebug.Log("IAPAiBei - Fail:" + e.Message);
		}
		catch (Exception e)
		{
			CibaDebug.Log("IAPAiBei - Fail:" + e.Message);
		}
	}

	/// <summary>
	/// Only clears the flags, so the next Init runs the SDK initialisation again.
	/// </summary>
	public override void Free()
	{
		if (started) {
			started = false;
			iabSetup = false;
		}
	}

	public override void Restore()
	{
	}

	public void MsgPurchaseResult(string returnInfo)
	{
		// With no pending purchase the result is dropped, so a repeated callback after _curBuyId
		// is cleared has no effect.
		string productID = _curBuyId;
		if (productID == string.Empty) {
			return;
		}
		// return info format:
		// --error: 1
		// --message
		Debug.Log("MsgPurchaseResult: " + returnInfo);
		// Expects at least "code,message". For example "0,done" reports success, and any other
		// first field reports failure. Only the text up to the second comma is shown.
		string[] arr = returnInfo.Split(',');
		var error =  arr[0];
		var msg = arr[1];
		if (error == "0") {
			MsgPurchaseSucc(productID);

            if (CibaAppTool.systemUtils != null)
                CibaAppTool.systemUtils.ShowMessage(msg);
		}
		else {
			MsgPurchaseFail(productID);

            if (CibaAppTool.systemUtils != null)
                CibaAppTool.systemUtils.ShowMessage(msg);
		}
		_curBuyId = string.Empty;
	}

	public override void Purchase(string productID)
	{
		if (!iabSetup) {
			return;
		}
		string gcmsID = MapGameToChannel(productID);
		CibaDebug.Log("IAPAiBei - Purchase " + productID + ":" + gcmsID);

		// Set before the items check, so an id not in items still becomes pending even though no
		// payment starts.
		_curBuyId = productID;

		if (!items.Contains(productID)) {
			return;
		}

		try
		{
			// gcmsID must parse as an int. A parse or JNI exception is only logged, and no fail
			// callback is raised.
			_handler.CallStatic("startPay", int.Parse(gcmsID), 0);
			CibaDebug.Log("IAPAiBei - Purchase Call OK");
		}
		catch (Exception e)
		{
			CibaDebug.Log("IAPAiBei - Purchase Fail" + e.Message);
		}
	}

	public override void Consume(string productID)
	{
	}
}

public class IAPAiBeiMsgReceiver : MonoBehaviour
{
	public IAPAiBei iap;

	/// <summary>
	/// Reuses an existing object with this name and expects it to carry the component. Otherwise it
	/// creates one, so the lookup by name finds a single receiver.
	/// </summary>
	public static IAPAiBeiMsgReceiver FindOrCreate(IAPAiBei iap)
	{
		string name = "IAPAiBeiMsgReceiver";
		GameObject go = GameObject.Find(name);
		if (go) {
			go.GetComponent<IAPAiBeiMsgReceiver>().iap = iap;
			return go.GetComponent<IAPAiBeiMsgReceiver>();
		}
		go = new GameObject(name);
		go.AddComponent<IAPAiBeiMsgReceiver>();
		go.GetComponent<IAPAiBeiMsgReceiver>().iap = iap;
		return go.GetComponent<IAPAiBeiMsgReceiver>();
	}

	public void OnPurchaseResult(string resultInfo)
	{
		iap.MsgPurchaseResult(resultInfo);
	}
}
