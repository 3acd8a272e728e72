/// <summary>
/// On purchase success, opens the chest dialog and sets it up as a blueprint chest.
/// </summary>
public class PurchaseVideoChest : ShopPurchaseController
{
	public override void OnPurchaseSucc()
	{
		CibaModalDialog cibaModalDialog = CibaModalDialogManager.Show("MessageBoxChest");
		cibaModalDialog.GetComponent<VSChestPanel>().InitBlueprintChest(null);
	}
}
