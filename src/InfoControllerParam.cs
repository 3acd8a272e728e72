/*
 * An empty subclass that lets a ControllerParam element be read through Param's
 * attribute-to-dictionary parsing.
 */
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot("ControllerParam")]
public class InfoControllerParam : Param
{
	public InfoControllerParam() { }
}
