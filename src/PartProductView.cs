/*
 * Paged grid of the production list. Clicking a cell opens a modal popup with PartProductInfoPanel
 * for that entry. Entries in progress or complete get no buttons; others get sell, create,
 * purchase and close. Create spends money and production points and starts the entry's timer from
 * network time. Purchase spends bills, removes the entry and puts its part into the warehouse.
 * Both first exit the modal dialog and act only if that succeeds, then update the grid and the
 * capacity text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartProductView : CibaPageGridView
{
    public Text textCapacity;

    PartInfoOperButtonInfo[] _buttonInfos;
    PartInfoOperButtonInfo[] _buttonInfos_InProgress;

    // Use this for initialization
    new void Awake()
    {
        _buttonInfos = new PartInfoOperButtonInfo[] {
             new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post),

             new PartInfoOperButtonInfo()
             {
                 name = "PartCreate",
                 onClick = OperButton_OnClickPartCreate,
                 onCheck = OperButton_OnCheckPartCreate
             },

             new PartInfoOperButtonInfo()
             {
                 name = "PartPurchase",
                 onClick = OperButton_OnClickPartPurchase,
                 onCheck = OperButton_OnCheckPartPurchase
             },

             new PartInfoOperButtonInfo()
             {
                 name = "Close",
                 onClick = OperButton_OnClickClose
             }
        };

        // Empty, so popups for entries in progress or complete show no operation buttons.
        _buttonInfos_InProgress = new PartInfoOperButtonInfo[0];

        base.Awake();
    }


    void _UpdateState()
    {
        // Writes count/capacity, for example "3/5".
        textCapacity.GetComponent<CibaTextLocalize>().Refresh(VSWorldData.partProduct.Count+"/"+VSWorldData.partProduct.capacity);
    }

    public void Reload()
    {
        // Reload rebuilds the grid for a new entry count. Refresh only redraws the current cells.
        ReloadView(VSWorldData.partProduct.Count);

        _UpdateState();
    }

    public void Refresh()
    {
        RefreshView();
        _UpdateState();
    }

    public void OnEnable()
    {
        ShowView(VSWorldData.partProduct.Count);
        _UpdateState();
    }

    protected override void OnItemShow(int index, GameObject item)
    {
        // The cell index maps straight into the production list.
        item.GetComponent<PartProductGridButton>().Show(VSWorldData.partProduct[index], OnClick);
    }

    void OnClick(PartProductGridButton b)
    {
        var pos = CibaPopupWindowHelper.GetPopupWorldPoint((b.transform as RectTransform), new Vector2Int(0, -1), 0f);

        // The two branches differ only in the button array passed.
        if (b.product.state == PartProductState.Progressing || 
            b.product.state == PartProductState.Complete)
        {
            CibaModalDialogManager
            .Show("PopupPartProductInfoWindow")
            .SetId(this)
            .OnHide(md =>
            {
                // Closing the dialog also hides the panel inside it.
                md.GetComponent<PartProductInfoPanel>().Hide();
            })
            .Get<CibaPopupWindow>()
            .Show(pos, true, true)
            .GetComponent<PartProductInfoPanel>()
            .Show(b.product, b.product,_buttonInfos_InProgress);
        }
        else
        {
            CibaModalDialogManager
            .Show("PopupPartProductInfoWindow")
            .SetId(this)
            .OnHide(md =>
            {
                md.GetComponent<PartProductInfoPanel>().Hide();
            })
            .Get<CibaPopupWindow>()
            .Show(pos, true, true)
            .GetComponent<PartProductInfoPanel>()
            .Show(b.product, b.product,_buttonInfos);
        }
    }

    void OperButton_OnClickClose(PartInfoOperButton button)
    {
        CibaModalDialogManager.Exit(this);
    }

    bool OperButton_OnCheckPartCreate(PartInfoOperButton button)
    {
        // `userData` is the entry that OnClick passed as the second argument to Show.
        var product = button.panelPartInfo.userData as PartProductItem;

        // A null cost returns false before its fields are read.
        return product.design.productCost != null
            && VSWorldData.account.CheckCost(AccountType.Money, product.design.productCost.moneyCost) 
            && VSWorldData.account.CheckCost(AccountType.ProductPoint, product.design.productCost.productPointCost);
    }

    void OperButton_OnClickPartCreate(PartInfoOperButton button)
    {
        if (CibaModalDialogManager.Exit(this))
        {
            var product = button.panelPartInfo.userData as PartProductItem;

            // Money and production points are charged in one call. The state changes and is saved
            // only if it returns true.
            if (VSWorldData.account.Cost(
                AccountType.Money, product.design.productCost.moneyCost,
                AccountType.ProductPoint, product.design.productCost.productPointCost, true))
            {
                product.state = PartProductState.Progressing;
                // The timer starts from network time, the same clock the grid cell and info panel
                // measure against.
                product.startTime = CibaNetworkTime.time;

                VSWorldData.partProduct.Save();

                // Refresh is enough here, because the entry count does not change.
                Refresh();
            }
        }
    }

    bool OperButton_OnCheckPartPurchase(PartInfoOperButton button)
    {
        var product = button.panelPartInfo.userData as PartProductItem;

        return product.design.billPurchaseCost != null
            && VSWorldData.account.CheckCost(AccountType.Bill, product.design.billPurchaseCost.billCost);
    }

    void OperButton_OnClickPartPurchase(PartInfoOperButton button)
    {
        if (CibaModalDialogManager.Exit(this))
        {
            var product = button.panelPartInfo.userData as PartProductItem;

            if (VSWorldData.account.Cost(
                AccountType.Bill, product.design.billPurchaseCost.billCost, true))
            {
                // The entry is removed and the part data held by its design is added to the
                // warehouse.
                VSWorldData.partProduct.RemoveProduct(product, true);

                VSWorldData.partWarehouse.AddPart(product.design.partData, true);

                // Reload rather than Refresh, because the entry count has shrunk.
                Reload();
            }
        }
    }

    void OperButton_OnClickSell_Post(PartInfoOperButton button)
    {
        if (CibaModalDialogManager.Exit(this))
        {
            Reload();
        }
    }
}
