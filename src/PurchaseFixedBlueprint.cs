/// <summary>
/// On purchase success, adds "amount" under the "unitName" key to VSWorldData.reserach and saves
/// it.
/// </summary>
public class PurchaseFixedBlueprint : ShopPurchaseController
{
    public override void OnPurchaseSucc()
    {
        VSWorldData.reserach.Add(this.param.GetStr("unitName", string.Empty), this.param.GetInt("amount", 0));
        VSWorldData.reserach.Save();
    }
    public override void OnPurchaseFail()
    {
    }
}
