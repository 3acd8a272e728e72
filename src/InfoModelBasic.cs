/*
 * Model basics read from XML: the prefab attribute names a resource under Model/, and prefabType
 * holds the loaded GameObject, which is not serialized.
 */
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("ModelBasic")]
public class InfoModelBasic
{
	[XmlIgnore]
	public GameObject prefabType;

	[XmlAttribute]
	public string prefab = string.Empty;
}
