/*
 * A reference to a model by name, read from XML attributes, with an optional colour, skin and
 * scale, where scale defaults to 1.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

[XmlRoot("ModelRef")]
public class InfoModelRef
{
	[XmlAttribute]
	public string name = string.Empty;

	[XmlAttribute]
	public float scale = 1f;

	[XmlAttribute]
	public string color = string.Empty;

	[XmlAttribute]
	public string skin = string.Empty;
};
