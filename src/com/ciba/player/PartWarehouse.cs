/*
 * Declares plain XML-serializable records: an array of part ids, a deleted part id with its
 * deletion time, and a warehouse capacity that defaults to 40.
 */
using System;
using System.Xml.Serialization;
using com.ciba.utility;

namespace com.ciba.player
{
[XmlRootAttribute("PartId")]
public class PartId
{
    [XmlElementAttribute("Id")]
    public int[] id = new int[10];

    public PartId() { }
}



[XmlRootAttribute("PartDeleteItem")]
public class PartDeleteItem
{
    [XmlAttribute]
    public int id;
    [XmlAttribute]
    public DateTime timeDelete;
}

[XmlRootAttribute("PartWarhouseInfo")]
public class PartWarhouseInfoData
{
    [XmlElementAttribute("Capacity")]
    public int capacity = 40;
}
}
