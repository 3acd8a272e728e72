/*
 * A reference to a model style by name, read from XML attributes, with an optional colour and
 * skin; scale defaults to -1 when the attribute is absent.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

[XmlRoot("ModelStyleRef")]
public class InfoModelStyleRef
{
	[XmlAttribute]
	public string name = string.Empty;

	[XmlAttribute]
	public float scale = -1f;

	[XmlAttribute]
	public string color = string.Empty;

	[XmlAttribute]
	public string skin = string.Empty;
};
