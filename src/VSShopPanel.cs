using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop of the main menu: one Shop for each valid entry of Data/Define/Shop, shown as a
/// VSShopItem3 under the tab of its kind (recommended ones under Recommend as well). It runs the
/// shops' stock rules by network time and hands the purchase channel's answers to them.
/// </summary>
public class VSShopPanel : MonoBehaviour
{
    public Transform panelRecommend;
    public Transform panelBill;
    public Transform panelGift;
    public Transform panelOther;
    public VSShopItem3 itemPrefab;

    private List<Shop> _shops = new List<Shop>();

    void Awake()
    {
        CibaNetworkTime.Init();
        Common.Init();
        VSWorldData.TimeRefresh();
        InfoShop.Init();
        foreach (InfoShop infoShop in InfoShop.shopList)
        {
            Shop shop = new Shop(infoShop);
            if (!shop.valid)
            {
                continue;
            }
            _shops.Add(shop);
            if (infoShop.isRecommend)
            {
                _AddItem(shop, panelRecommend);
            }
            _AddItem(shop, infoShop.shopType == ShopType.Bill ? panelBill : infoShop.shopType == ShopType.Gift ? panelGift : panelOther);
        }

        CibaIAPInitParams p = new CibaIAPInitParams();
        p.items = InfoShop.shopProduct.productId;
        p.consumeItems = InfoShop.shopProduct.productCosumeId;
        p.onPurchaseSucc = (string id) => _shops.ForEach(s => s.OnProductPaySucc(id));
        p.onPurchaseFail = (string id) => _shops.ForEach(s => s.OnProductPayFail(id));
        p.onConsumeSucc = (string id) => _shops.ForEach(s => s.OnProductConsumeSucc(id));
        p.onConsumeFail = (string id) => _shops.ForEach(s => s.OnProductConsumeFail(id));
        CibaAppTool.IAPInit(p);
    }

    void _AddItem(Shop shop, Transform panel)
    {
        VSShopItem3 item = Instantiate(itemPrefab, panel);
        item.name = shop.infoShop.name;
        item.Init(shop);
    }

    void Update()
    {
        VSWorldData.TimeRefresh();
        foreach (Shop shop in _shops)
        {
            shop.OnTimeUpdate(CibaNetworkTime.time);
            shop.OnFrameUpdate();
        }
    }
}
