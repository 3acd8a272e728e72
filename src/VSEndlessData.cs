using System.Xml.Serialization;

/// <summary>
/// The endless mode's run, saved as "VSEndless": the battles begun in it.
/// </summary>
[XmlRoot("VSEndless")]
public class VSEndlessData
{
    public const string filename = "VSEndless";

    [XmlAttribute]
    public int battleCount;

    public void StartBattle()
    {
        battleCount++;
    }

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, filename);
    }
}
