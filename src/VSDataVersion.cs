/*
 * Brings the save data up to version 1.5. Transfer loads the stored version and, if it differs,
 * runs the 1.5 transfer from it, then records 1.5 and saves, so later starts skip the transfer.
 */
using System.Xml.Serialization;

/*
 * VSDataVersion
 */
[XmlRoot("VSDataVersion")]
public class VSDataVersion
{
    [XmlElement("Version")]
    public string version = string.Empty;

    private static VSDataVersion instance;

    public const string filename = "VSDataVersion";

    static void Save()
    {
        CibaXmlSerialize.SaveToSavePath(instance, VSDataVersion.filename);
    }

    static void Load()
    {
        if (CibaXmlFile.ExistsInSavePath(VSDataVersion.filename) == false)
        {
            instance = new VSDataVersion();
        }
        else
        {
            instance = CibaXmlSerialize.LoadFromSavePath<VSDataVersion>(VSDataVersion.filename);
        }
    }

    public static void Transfer()
    {
        VSDataVersion.Load();
        if (VSDataVersion.instance.version != "1.5")
        {
            // A save with no version file, or with an empty version, is treated as 1.4.
            if (VSDataVersion.instance.version == string.Empty)
            {
                VSDataVersion.instance.version = "1.4";
            }
            VSDataTransfer_1_5.Transfer(VSDataVersion.instance.version);
            // This is set and saved only after the transfer returns, so a transfer that throws
            // leaves the old version and runs again.
            VSDataVersion.instance.version = "1.5";
            VSDataVersion.Save();
        }
    }
}
