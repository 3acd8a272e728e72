using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A purchase channel. Init hands it the products and the result callbacks; the channel answers
/// with MsgPurchaseSucc/MsgPurchaseFail and the game's product id. A channel without a consume
/// step (hasConsumeAPI false) reports a consumable's purchase as its consumption.
/// </summary>
public abstract class CibaIAPBase
{
    const string purchaseFile = "IAPPurchase";

    protected bool hasConsumeAPI = true;
    protected bool iabSetup;
    protected bool started;
    protected string[] items = new string[0];
    protected string[] consumeItems = new string[0];
    protected string[] itemsMapping;
    protected System.Action<string> onPurchaseSucc;
    protected System.Action<string> onPurchaseFail;
    protected System.Action<string> onConsumeSucc;
    protected System.Action<string> onConsumeFail;

    /// <summary>
    /// Products bought that are not consumed, kept in the save file IAPPurchase.
    /// </summary>
    protected List<string> purchased = new List<string>();

    public abstract void Init(CibaChlCfg cfg, CibaIAPInitParams p);

    public abstract void Free();

    public abstract void Restore();

    public abstract void Purchase(string productID);

    public abstract void Consume(string productID);

    protected void LoadPurchaseFile()
    {
        if (CibaXmlFile.ExistsInSavePath(purchaseFile))
        {
            purchased = CibaXmlSerialize.LoadFromSavePath<List<string>>(purchaseFile);
        }
    }

    /// <summary>
    /// The channel's id of a game product: itemsMapping holds one id for each of items, in order.
    /// </summary>
    protected string MapGameToChannel(string productID)
    {
        int index = System.Array.IndexOf(items, productID);
        if (itemsMapping == null || index < 0 || index >= itemsMapping.Length)
        {
            return productID;
        }
        return itemsMapping[index];
    }

    protected void MsgPurchaseSucc(string productID)
    {
        if (consumeItems.Contains(productID))
        {
            if (hasConsumeAPI)
            {
                Consume(productID);
            }
            else if (onConsumeSucc != null)
            {
                onConsumeSucc(productID);
            }
            return;
        }
        if (!purchased.Contains(productID))
        {
            purchased.Add(productID);
            CibaXmlSerialize.SaveToSavePath(purchased, purchaseFile);
        }
        if (onPurchaseSucc != null)
        {
            onPurchaseSucc(productID);
        }
    }

    protected void MsgPurchaseFail(string productID)
    {
        System.Action<string> callback = consumeItems.Contains(productID) ? onConsumeFail : onPurchaseFail;
        if (callback != null)
        {
            callback(productID);
        }
    }
}
