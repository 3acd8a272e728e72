using System;
using System.Xml.Serialization;

/// <summary>
/// The player's state in the save file VSInfo: VIP, fuel and its recovery, and the chest videos a
/// day. Fuel below maxFuel gains one every fuelRecoverMinutes of network time.
/// </summary>
[XmlRoot("Info")]
public class DataInfo
{
    public const string filename = "VSInfo";

    public const int fuelRecoverMinutes = 6;

    [XmlAttribute]
    public bool isVip;

    [XmlAttribute]
    public long fuel = 30L;

    [XmlAttribute]
    public long maxFuel = 30L;

    [XmlAttribute]
    public int Chest_VedioCount = 1;

    /// <summary>
    /// When the running recovery began; kept at the present while the fuel is full.
    /// </summary>
    [XmlAttribute]
    public DateTime fuelTime = CibaNetworkTime.NO_INIT_DATETIME;

    public void RefreshFuel()
    {
        if (!CibaNetworkTime.isStateOK)
        {
            return;
        }
        DateTime now = CibaNetworkTime.time;
        if (fuel >= maxFuel || CibaNetworkTime.IsNoInitTime(fuelTime))
        {
            fuelTime = now;
            return;
        }
        int count = (int)(now.Subtract(fuelTime).TotalMinutes / fuelRecoverMinutes);
        if (count > 0)
        {
            fuel = Math.Min(maxFuel, fuel + count);
            fuelTime = fuelTime.AddMinutes(count * fuelRecoverMinutes);
            Save();
        }
    }

    TimeSpan _FuelAddLeft()
    {
        TimeSpan left = fuelTime.AddMinutes(fuelRecoverMinutes).Subtract(CibaNetworkTime.time);
        return left < TimeSpan.Zero ? TimeSpan.Zero : left;
    }

    /// <summary>
    /// "mm:ss" until the next fuel.
    /// </summary>
    public string GetFuelAddLeftTime()
    {
        TimeSpan left = _FuelAddLeft();
        return ((int)left.TotalMinutes).ToString("D2") + ":" + left.Seconds.ToString("D2");
    }

    /// <summary>
    /// The part of the recovery time still to run, 0 when the fuel is full.
    /// </summary>
    public float GetFuelAddLeftRate()
    {
        if (fuel >= maxFuel)
        {
            return 0f;
        }
        return (float)(_FuelAddLeft().TotalMinutes / fuelRecoverMinutes);
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }
}
