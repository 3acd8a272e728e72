/*
 * A string dictionary filled from the attributes of one XML element, with typed getters that
 * return a default when a key is missing. The name attribute goes to the name field rather than
 * into the dictionary. WriteXml writes nothing, so only reading is supported.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("Param")]
public class Param : Dictionary<string, string>, IXmlSerializable
{
	public string name = string.Empty;

	public Param() { }

	public XmlSchema GetSchema() { return null; }

	public void ReadXml (XmlReader reader)
	{
		// An element with no attributes skips the loop and leaves the dictionary empty.
		bool hasAttribute = reader.MoveToFirstAttribute();

		while (hasAttribute) {
			string key = reader.Name;
			string value = reader.Value;
			if(key == "name") {
				name = value;
			} else {
				Add(key, value);
			}
			
			if(!reader.MoveToNextAttribute()) {
				break;
			}
		}

		reader.Read();
	}
	
	public void WriteXml (XmlWriter writer) { }

	// 获取枚举类型的值
	public T GetEnum<T>(string name, T defaultValue)
	{
		string value;

		if(TryGetValue(name, out value))
		{
			// Enum.Parse is case-sensitive and throws on an unknown name rather than returning the
			// default.
			return (T) Enum.Parse(typeof(T), value);
		}

		return defaultValue;
	}

	// 获取枚举类型的值
	// 获取枚举类型的组合值 EnumX.A | EnumX.B
	public T GetEnumCombin<T>(string name, T defaultValue = default(T))
	{
		string value;

		if(TryGetValue(name, out value))
		{
			string v = value;

			// 内容为空，返回默认值
			if(v == string.Empty) return defaultValue;

			// Each part is parsed and ORed into one value; for example, "A|B" with A = 1 and B = 4
			// gives 5. An empty value returns the default.
			string[] subValues = v.Split(new char[] { '|' });

			int tempValue = 0;
			
			for(int i=0; i<subValues.Length; i++)
			{
				T temp = (T) Enum.Parse(typeof(T), subValues[i]);
				int n = Convert.ToInt32(temp);
				tempValue |= n;
			}

			return (T) Enum.ToObject(typeof(T), tempValue);
		}

		return defaultValue;
	}

	// 获取int类型的值
	public int GetInt(string name, int defaultValue = 0)
	{
		string value;

		if(TryGetValue(name, out value))
		{
			// Malformed text throws; the default applies only when the key is missing.
			return Int32.Parse(value);
		}

		return defaultValue;
	}

	public bool GetBool(string name, bool defaultValue = false)
	{
		string value;

		if(TryGetValue(name, out value))
		{
			// Any other text, such as "TRUE" or "false", gives false.
			if(value == "true" || value == "True" || value == "yes" || value == "on" || value == "1")
				return true;
			else
				return false;
		}

		return defaultValue;	
	}

	public float GetFloat(string name, float defaultValue = 0f)
	{
		string value;

		if(TryGetValue(name, out value))
		{
			// InvariantCulture makes a dot the decimal separator whatever the system locale.
			return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		return defaultValue;
	}

	public string GetStr(string name, string defaultValue = "")
	{
		string value;

		if(TryGetValue(name, out value))
		{
			return value;
		}

		return defaultValue;
	}
}
