using System.Xml.Serialization;

/// <summary>
/// The game's tuning, read once from Data/Define/VSConfig. The part costs are indexed by fragment
/// type, the random design costs by quality.
/// </summary>
[XmlRoot("VSConfig")]
public class VSConfig
{
    static VSConfig _config;

    public static VSConfig _
    {
        get
        {
            if (_config == null)
                _config = CibaXmlSerialize.LoadFromAsset<VSConfig>("Data/Define/VSConfig");
            return _config;
        }
    }

    public int[] partCreateMoneyCost;
    public int[] partCreateProductPointCost;
    public int[] partCreateFragmentCost;
    public ProductCost[] partDesignRandomProductCost;
    public BillPurchaseCost[] partDesignRandomBillPurchaseCost;
}
