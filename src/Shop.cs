/*
 * Shop definitions read from XML assets with XmlSerializer. InfoShop.Init loads the shop list and
 * the product-id lists into static fields once, and Get looks a shop up by name. Duration,
 * ProductCost and BillPurchaseCost are attribute-only records with copy helpers.
 */
using UnityEngine;
using System.Xml.Serialization;

[XmlType("Shop")]
public class InfoShop {
    /// <summary>
    /// Shared by all InfoShop instances; null until Init, which is also how Init skips a second
    /// load.
    /// </summary>
    [XmlIgnore]
    public static InfoShopList shopList = null;

    [XmlAttribute]
    public string name;

    /// <summary>
    /// The defaults below apply when the Shop element leaves the attribute out, since XmlSerializer
    /// sets only the attributes it finds.
    /// </summary>
    [XmlAttribute]
    public ShopType shopType = ShopType.Other;

    [XmlAttribute]
    public bool isRecommend;

    [XmlAttribute]
    public CostType costType = CostType.Money;

    [XmlAttribute]
    public int price = 99999;

    [XmlAttribute]
    public string productId = string.Empty;

    [XmlAttribute]
    public string icon = string.Empty;

    [XmlAttribute]
    public bool showConfirmBox = true;

    [XmlElement("RefreshController")]
    public InfoControllerParam infoRefreshController;

    /// <summary>
    /// Every PurchaseController child element becomes one array entry, with no wrapper element.
    /// </summary>
    [XmlElement("PurchaseController")]
    public InfoControllerParam[] infoPurchaseControllers;

    [XmlIgnore]
    public static InfoShopProduct shopProduct;

    public static void Init() {
        if (shopList != null) {
            return;
        }

        shopList = CibaXmlSerialize.LoadFromAsset<InfoShopList>("Data/Define/Shop");
        shopProduct = CibaXmlSerialize.LoadFromAsset<InfoShopProduct>("Data/Define/ShopProduct");
    }

    public static InfoShop Get(string name) {
        // Linear search that returns null when no shop has that name; Init must have run first.
        return shopList.Find((InfoShop s) => { return s.name == name; });
    }
}

[XmlRoot("ShopList")]
public class InfoShopList : System.Collections.Generic.List<InfoShop> {}

[XmlRoot("ShopProduct")]
public class InfoShopProduct
{
    /// <summary>
    /// Each list sits in its own wrapper element with one ProductId child per string.
    /// </summary>
    [XmlArray("ProductList")]
    [XmlArrayItem("ProductId")]
    public string[] productId;

    [XmlArray("ProductCosumeList")]
    [XmlArrayItem("ProductId")]
    public string[] productCosumeId;
}

public class Duration {
    [XmlAttribute]
    public int day;

    [XmlAttribute]
    public int hour;

    [XmlAttribute]
    public int min;

    [XmlAttribute]
    public int sec;
}

public class ProductCost : Duration {
    [XmlAttribute]
    public int productPointCost = 0;

    [XmlAttribute]
    public int moneyCost = 0;

    public ProductCost Clone() {
        // MemberwiseClone copies every field, and all of them are ints, including those from
        // Duration, so the copy shares nothing with the original.
        return (ProductCost)MemberwiseClone();
    }
}

public class BillPurchaseCost {
    [XmlAttribute]
    public int billCost = 0;

    public BillPurchaseCost Clone() {
        // Its only field is an int, so the copy is fully independent.
        return (BillPurchaseCost)MemberwiseClone();
    }
}
