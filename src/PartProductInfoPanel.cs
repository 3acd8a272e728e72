/*
 * Extends the part info panel for one production entry, with a layout chosen by state. An entry
 * not yet started shows its production cost and bill purchase cost panels, each only if the design
 * defines it. A progressing entry shows a bar and the time left, and every other state shows a
 * full bar and "Completed". Costs the account can't cover turn red. ShowDesign then fills the base
 * panel, and Update keeps the time left current each frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartProductInfoPanel : PartInfoPanel
{
    public GameObject panelProductCost;
    public GameObject panelBillPurchase;
    public GameObject panelState;

    public Image imageProgress;
    public Text textState;

    public Text textMoneyCost;
    public Text textProductPointCost;
    public Text textTimeCost;

    public Text textBillPurchaseCost;

    /// <summary>
    /// Colours captured in Awake and restored when a cost is affordable.
    /// </summary>
    Color _colorMoneyCost;
    Color _colorProductPointCost;
    Color _colorBillPurchaseCost;

    float _duration;
    DateTime _endTime;

    /// <summary>
    /// Entry last passed to Show. _UpdateState and _UpdateProgress read it.
    /// </summary>
    PartProductItem _product;

    void Awake()
    {
        _colorMoneyCost = textMoneyCost.color;
        _colorProductPointCost = textProductPointCost.color;
        _colorBillPurchaseCost = textBillPurchaseCost.color;
    }

    /// <summary>
    /// `userData` is passed on to ShowDesign. PartProductView passes the entry itself, so its
    /// button checks can read it back.
    /// </summary>
    public void Show(PartProductItem product, object userData,PartInfoOperButtonInfo[] buttonInfos)
    {

        _product = product;

        if (product.state == PartProductState.None)
        {
            panelState.SetActive(false);

            // A null cost hides its panel. _UpdateState then skips it, because it tests
            // `activeSelf` before reading the cost.
            if (product.design.productCost != null)
            {
                panelProductCost.SetActive(true);
                textMoneyCost.text = product.design.productCost.moneyCost.ToString();
                textProductPointCost.text = product.design.productCost.productPointCost.ToString();
                textTimeCost.text = VSUtils.Duration(
                    product.design.productCost.day,
                    product.design.productCost.hour,
                    product.design.productCost.min,
                    product.design.productCost.sec);
            }
            else
            {
                panelProductCost.SetActive(false);
            }

            if (product.design.billPurchaseCost != null)
            {
                panelBillPurchase.SetActive(true);
                textBillPurchaseCost.text = product.design.billPurchaseCost.billCost.ToString();
            }
            else
            {
                panelBillPurchase.SetActive(false);
            }
        }
        else if (
             product.state == PartProductState.Progressing)
        {
            panelState.SetActive(true);
            panelProductCost.SetActive(false);
            panelBillPurchase.SetActive(false);

    
            // `_endTime` is computed once per Show, and each Update compares network time with it.
            _endTime = product.startTime;

            _endTime = _endTime.AddDays(product.design.productCost.day);
            _endTime = _endTime.AddHours(product.design.productCost.hour);
            _endTime = _endTime.AddMinutes(product.design.productCost.min);
            _endTime = _endTime.AddSeconds(product.design.productCost.sec);

            _duration = (float)_endTime.Subtract(product.startTime).TotalSeconds;

            if (CibaNetworkTime.isStateOK)
            {
                // Uses time remaining, so this bar fills while the grid cell's bar drains. At 1350
                // s left of 5400, fill = 1 − 0.25 = 0.75.
                var delta = _endTime.Subtract(CibaNetworkTime.time);
                var dur = (float)delta.TotalSeconds;

                imageProgress.fillAmount = 1-(dur / _duration);
                textState.text = CibaLocalization.FormatUI("Left",
                    VSUtils.Duration(delta.Days,delta.Hours,delta.Minutes,delta.Seconds));
            }
            else
            {
                textState.text = string.Empty;
                imageProgress.fillAmount = 0;
            }

            // Repeats the same computation right away through the shared per-frame routine.
            _UpdateProgress();
        }
        else
        {
            panelState.SetActive(true);
            panelProductCost.SetActive(false);
            panelBillPurchase.SetActive(false);
            imageProgress.fillAmount = 1;
            textState.text = CibaLocalization.GetUI("Completed");
        }

        // Must come after the panels are activated, because it only recolours panels that are
        // active.
        _UpdateState();

        ShowDesign(product.design.partData,product.design, userData,buttonInfos);
    }

    void Update()
    {
        _UpdateProgress();
    }

    void _UpdateState()
    {
        // Reads the cost only when its panel is active. This relies on Show having hidden the
        // panel for a null cost.
        if (panelBillPurchase.activeSelf)
        {
            textBillPurchaseCost.color = VSWorldData.account.CheckCost(
                AccountType.Bill, _product.design.billPurchaseCost.billCost)
                ? _colorBillPurchaseCost : Color.red;
        }

        if (panelProductCost.activeSelf)
        {
            textMoneyCost.color = VSWorldData.account.CheckCost(
                AccountType.Money, _product.design.productCost.moneyCost) ? _colorMoneyCost : Color.red;
            textProductPointCost.color = VSWorldData.account.CheckCost(
                AccountType.ProductPoint, _product.design.productCost.productPointCost) ? _colorProductPointCost : Color.red;
        }
    }

    void _UpdateProgress()
    {
        if (_product != null &&
            _product.state == PartProductState.Progressing 
            && CibaNetworkTime.isStateOK)
        {
            var delta = _endTime.Subtract(CibaNetworkTime.time);
            var dur = (float)delta.TotalSeconds;

            imageProgress.fillAmount = 1 - (dur / _duration);
            textState.text = CibaLocalization.FormatUI("Left",
                VSUtils.Duration(delta.Days, delta.Hours, delta.Minutes, delta.Seconds));
        }
        else if (_product != null && _product.state == PartProductState.Progressing)
        {
            imageProgress.fillAmount = 0;
            textState.text = string.Empty;
        }
    }
}
