using System.Xml.Serialization;

/// <summary>
/// The player's balances: money, bill and product points, in the save file VSAccount.
/// </summary>
[XmlRoot("Account")]
public class DataAccount
{
    public const string filename = "VSAccount";

    [XmlAttribute]
    public int money;

    [XmlAttribute]
    public int bill;

    [XmlAttribute]
    public int productPoint;

    /// <summary>
    /// Research points, one for each base level gained on the research screen.
    /// </summary>
    [XmlAttribute]
    public int techPointLeft;

    ref int _Balance(AccountType type)
    {
        switch (type)
        {
            case AccountType.Bill:
                return ref bill;
            case AccountType.ProductPoint:
                return ref productPoint;
            default:
                return ref money;
        }
    }

    public bool CheckCost(AccountType type, int value)
    {
        return _Balance(type) >= value;
    }

    /// <summary>
    /// Takes the value only when the balance holds it; false leaves everything as it was.
    /// </summary>
    public bool Cost(AccountType type, int value, bool save = false)
    {
        if (!CheckCost(type, value))
        {
            return false;
        }
        _Balance(type) -= value;
        if (save)
        {
            Save();
        }
        return true;
    }

    /// <summary>
    /// Takes both values, or neither when one balance falls short.
    /// </summary>
    public bool Cost(AccountType type1, int value1, AccountType type2, int value2, bool save = false)
    {
        if (!CheckCost(type1, value1) || !CheckCost(type2, value2))
        {
            return false;
        }
        Cost(type1, value1);
        return Cost(type2, value2, save);
    }

    public bool CostMoney(int value)
    {
        return Cost(AccountType.Money, value, true);
    }

    public void Add(AccountType type, int value, bool save = false)
    {
        _Balance(type) += value;
        if (save)
        {
            Save();
        }
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }
}
