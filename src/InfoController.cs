/*
 * Lets XmlSerializer read and write a Controller element carrying a name attribute.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("Controller")]
public class InfoController
{
    /// <summary>
    /// If the attribute is absent, name keeps its empty default.
    /// </summary>
    [XmlAttribute]
    public string name = string.Empty; // <Controller name="~">
}
