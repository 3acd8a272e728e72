using System;

/// <summary>
/// What the game hands a purchase channel: the products it sells (consumables also in
/// consumeItems) and where the channel reports each product's result.
/// </summary>
public class CibaIAPInitParams
{
    public string[] items = new string[0];
    public string[] consumeItems = new string[0];
    public Action<string> onPurchaseSucc;
    public Action<string> onPurchaseFail;
    public Action<string> onConsumeSucc;
    public Action<string> onConsumeFail;
}
