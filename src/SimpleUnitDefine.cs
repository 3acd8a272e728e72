/*
 * Loads every unit definition XML under one asset folder into a static name-to-document map, then
 * answers fixed XPath queries against a document taken from that map. Init must run before
 * GetUnitDoc or GetAllUnitDoc can return anything, but the getters only need the document passed
 * to them. Element getters return the raw node for callers to read further, and scalar getters
 * read one attribute through CibaXmlUtils.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Static lookup over the unit definition XML documents, keyed by the names returned from
/// CibaXmlLoad.LoadAllFromAsset. Every getter takes an XmlDocument and uses an absolute XPath from the
/// SimpleUnit root.
/// </summary>
public class SimpleUnitDefine
{
	/// <summary>
	/// Starts as an empty map, so a lookup before Init misses instead of hitting a null field.
	/// </summary>
	private static Dictionary<string, XmlDocument> m_DocDict = new Dictionary<string, XmlDocument>();

	public static void Init()
	{
		// Replaces the whole map, so calling Init again drops the earlier documents rather than
		// merging with them.
		m_DocDict = CibaXmlLoad.LoadAllFromAsset("Data/Define/SimpleUnit");
	}

	public static Dictionary<string, XmlDocument> GetAllUnitDoc()
	{
		// Returns the live map, not a copy, so any change a caller makes is seen by every later
		// lookup.
		return m_DocDict;
	}

	public static XmlDocument GetUnitDoc(string name)
	{
		XmlDocument color;
		// An unknown name returns null, and callers must check for that before using the getters
		// below, because they dereference the document.
		if (m_DocDict.TryGetValue(name, out color))
		{
			return color;
		}
		return null;
	}

	public static XmlElement GetUnitInfo(XmlDocument doc)
	{
		string text = "/SimpleUnit/Info";
		// SelectSingleNode returns null when the element is absent, so every element getter in
		// this class can return null.
		return (XmlElement)doc.SelectSingleNode(text);
	}

	/// <summary>
	/// Falls back to DefenceType.Light when the attribute is absent; the same default applies
	/// whenever CibaXmlUtils.ReadAttrEnum falls back.
	/// </summary>
	public static DefenceType GetDefenceType(XmlDocument doc)
	{
		string text = "/SimpleUnit/MainFrame";
		XmlElement xmlElement = (XmlElement)doc.SelectSingleNode(text);
		return CibaXmlUtils.ReadAttrEnum<DefenceType>(xmlElement, "defenceType", DefenceType.Light);
	}

	public static float GetPathSize(XmlDocument doc)
	{
		string text = "/SimpleUnit/MainFrame";
		XmlElement xmlElement = (XmlElement)doc.SelectSingleNode(text);
		// Reads pathSize from the MainFrame element; if the attribute is missing, the result is
		// whatever ReadAttrFloat falls back to.
		return CibaXmlUtils.ReadAttrFloat(xmlElement, "pathSize");
	}

	public static DamageType GetDamageType(XmlDocument doc)
	{
		string text = "/SimpleUnit/Weapon";
		XmlElement xmlElement = (XmlElement)doc.SelectSingleNode(text);
		return CibaXmlUtils.ReadAttrEnum<DamageType>(xmlElement, "damageType", DamageType.Normal);
	}

	public static XmlElement GetWeaponInfo(XmlDocument doc)
	{
		string text = "/SimpleUnit/Weapon";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static XmlElement GetEngineInfo(XmlDocument doc)
	{
		string text = "/SimpleUnit/MainFrame/Engine";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static XmlElement GetBaseAttrInfo(XmlDocument doc, PartType partType)
	{
		// The enum value's name becomes the element name, so a part type named Weapon would select
		// /SimpleUnit/Weapon/BaseAttr. LevelUpAdd and StarUpAdd below build their paths the same
		// way.
		string text = "/SimpleUnit/" + partType.ToString() + "/BaseAttr";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static XmlElement GetLevelUpAdd(XmlDocument doc, PartType partType)
	{
		string text = "/SimpleUnit/" + partType.ToString() + "/LevelUpAdd";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static XmlElement GetStarUpAdd(XmlDocument doc, PartType partType)
	{
		string text = "/SimpleUnit/" + partType.ToString() + "/StarUpAdd";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static float GetStarCharGainPercent(XmlDocument doc)
	{
		string text = "/SimpleUnit/StarUpCharGainPercent";
		XmlElement xmlElement = (XmlElement)doc.SelectSingleNode(text);
		// Both gain-percent getters read one value attribute from their own top-level element.
		return CibaXmlUtils.ReadAttrFloat(xmlElement, "value");
	}

	public static float GetLevelCharGainPercent(XmlDocument doc)
	{
		string text = "/SimpleUnit/LevelUpCharGainPercent";
		XmlElement xmlElement = (XmlElement)doc.SelectSingleNode(text);
		return CibaXmlUtils.ReadAttrFloat(xmlElement, "value");
	}

	public static XmlElement GetSkillsInfo(XmlDocument doc)
	{
		string text = "/SimpleUnit/Skills";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static XmlElement GetCharacteristicsInfo(XmlDocument doc)
	{
		string text = "/SimpleUnit/Characteristics";
		return (XmlElement)doc.SelectSingleNode(text);
	}

	public static XmlElement GetAllowDriverInfo(XmlDocument doc)
	{
		string text = "/SimpleUnit/AllowDrivers";
		return (XmlElement)doc.SelectSingleNode(text);
	}
}
