/// <summary>
/// On purchase success, adds the "amount" and "add" parameters to the bill balance, then saves the
/// account.
/// </summary>
public class PurchaseBill : ShopPurchaseController
{
    public override void OnPurchaseSucc()
    {
        VSWorldData.account.bill += this.param.GetInt("amount", 0) + this.param.GetInt("add", 0);
        VSWorldData.account.Save();
    }
    public override void OnPurchaseFail()
    {
    }
}
