/// <summary>
/// On purchase success, opens the chest dialog and sets up its panel from the parameters: a
/// ten-pull chest when "tenfold" is set, otherwise a part chest when "chestType" is "Part", else a
/// blueprint chest.
/// </summary>
public class PurchaseChest : ShopPurchaseController
{
    public override void OnPurchaseSucc()
    {
        bool flag = this.param.GetBool("tenfold", false);
        string str = this.param.GetStr("chestType", string.Empty);
        bool flag2 = this.param.GetBool("protect", false);
        CibaModalDialog cibaModalDialog = CibaModalDialogManager.Show("MessageBoxChest");
        if (flag)
        {
            // The "protect" flag is read only by the ten-pull setup.
            cibaModalDialog.GetComponent<VSChestPanel>().InitShopChest_10(null, str == "Part", flag2);
        }
        else if (str == "Part")
        {
            cibaModalDialog.GetComponent<VSChestPanel>().InitPartChest(null);
        }
        else
        {
            cibaModalDialog.GetComponent<VSChestPanel>().InitBlueprintChest(null);
        }
    }

}
