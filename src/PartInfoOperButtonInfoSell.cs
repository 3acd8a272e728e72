/*
 * Describes the Sell operation button: the constructor sets its sound, name and click and check
 * handlers, then appends an optional post-click callback. On click, a design is removed from
 * production and its design sell price credited. A warehouse part is sold only when it has no unit
 * and installOn is 0; otherwise the sale step returns early, though the appended callback still
 * runs after it.
 */
using UnityEngine;

public class PartInfoOperButtonInfoSell : PartInfoOperButtonInfo {
    public PartInfoOperButtonInfoSell(System.Action<PartInfoOperButton> onClickPost) : base() {
        audioClick = VSAudio.UISell;
        name = "Sell";
        onClick = OnClick;
        onCheck = OnCheck;
        if (onClickPost != null) {
            onClick += onClickPost;
        }
    }

    public static void OnClick(PartInfoOperButton partOperButton) {
        Part part = partOperButton.panelPartInfo.part;
        if (partOperButton.panelPartInfo.design != null) {
            PartDesign design = partOperButton.panelPartInfo.design;
            VSWorldData.partProduct.RemoveProduct(design, true);
            int sell = VSConst.GetPartDesignSellMoney(design.partData);
            VSWorldData.account.Add(AccountType.Money, sell, true);
        } else {
            PartData partData = VSWorldData.partWarehouse.Get(part.id);
            // Installed or unit-bound parts cannot be sold; the early return skips removal and
            // payment.
            if (part.unit != null || partData.installOn > 0) { return; }
            VSWorldData.partWarehouse.RemovePart(partData, true);
            int sell = VSConst.GetPartSellMoney(partData);
            VSWorldData.account.Add(AccountType.Money, sell, true);
        }
    }
    public static bool OnCheck(PartInfoOperButton partOperButton) {
        return true;
    }

}
