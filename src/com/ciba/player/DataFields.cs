/*
 * Holds the attributes of one XML element as strings, with typed getters that parse on demand and
 * a Set that stores any value through ToString. ReadXml copies every attribute of the current
 * element and routes the one called name into the name field. WriteXml writes name first and then
 * each entry, so name never becomes a dictionary key on a round trip.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace com.ciba.player
{
	/// <summary>
	/// Xmlに保存された属性値の一覧。各属性は文字列で格納され、用途に応じて内部で型変換を行う。
	/// Xmlのルート要素は「DataFields」
	/// </summary>
	[System.Serializable]
	[XmlRoot("DataFields")]
	public class DataFields : Dictionary<string, string>, IXmlSerializable
	{
	public string name = string.Empty;
	
	public DataFields ()
	{
	}
	
	public XmlSchema GetSchema ()
	{
		return null;
	}
	
	public void ReadXml (XmlReader reader)
	{
		reader.MoveToFirstAttribute ();
		
		while (true) {
		    var key = reader.Name;
		    var val = reader.Value;
		    if(key == "name"){
		        this.name = val;
		    }else{
		        Add (key, val);
		    }
		    
		    if (!reader.MoveToNextAttribute ()) {
		        break;
		    }
		}
		
		// From the last attribute, Read moves on to the node after the element's start tag.
		reader.Read ();
	}
	
	public void WriteXml (XmlWriter writer)
	{
	    writer.WriteAttributeString ("name", this.name);
	
		foreach (var v in this) {
			writer.WriteAttributeString (v.Key, v.Value);
		}
	}
	
	public T GetEnum<T>(string name, T defaultValue)
	{
		string value;
		if (TryGetValue(name, out value)) {
			return (T)Enum.Parse (typeof(T), value);
		}
		return defaultValue;
	}

	/// <summary>
	/// 「|」区切りのEnumの値を合成する。Tには Flags属性付のEnum型を指定する
	/// </summary>
	public T GetEnumCombin<T>(string name, T defaultValue = default(T))
	{
		string value;
		if (TryGetValue(name, out value)) 
		{
			if(value == string.Empty)
				return defaultValue;

			var parts = value.Split('|');
			var resultValue = 0;
			for(var i=0; i<parts.Length; i++)
			{
				// Each part must name a member exactly; for example "A|B", where A is 1 and B is
				// 4, ORs to 5, which Enum.ToObject turns back into T.
				var t = (T)Enum.Parse(typeof(T), parts[i]);					
				var intValue = System.Convert.ToInt32(t);
				resultValue |= intValue;
			}
			return (T)Enum.ToObject (typeof(T), resultValue);
		}

		return defaultValue;
	}

	public int GetInt(string name, int defaultValue = 0)
	{
		string value;
		if (TryGetValue(name, out value)) {
			// int.Parse and float.Parse throw on a present but malformed value; of the getters,
			// only GetDateTime falls back to the default on bad text.
			return int.Parse(value);
		}
		return defaultValue;
	}
	
	public bool GetBool(string name, bool defaultValue = false)
	{
		string value;
		if (TryGetValue(name, out value)) {
			// Matching is exact and case-sensitive, so any other present value, such as "TRUE" or
			// "no", gives false rather than the default.
			switch(value){
			case "true":
			case "True":
			case "yes":
			case "on":
			case "1":
				return true;
			default:
				return false;
			}
		}
		return defaultValue;
	}

	public float GetFloat(string name, float defaultValue = 0)
	{
		string value;
		if (TryGetValue(name, out value)) {
			return float.Parse(value);
		}
		return defaultValue;
	}
	
	public string GetStr(string name, string defaultValue = "")
	{
		string value;
		if (TryGetValue(name, out value)) {
			return value;
		}
		return defaultValue;
	}

	public DateTime GetDateTime(string name, DateTime defaultValue)
	{
		string value;
		if (TryGetValue(name, out value)) {
			DateTime t;
			if(!DateTime.TryParse(value, out t)){
				return defaultValue;
			}else{
				return t;
			}
		}
		return defaultValue;
	}
	
	public void Set(string name, object value)
	{
		if (ContainsKey (name)) {
			// An existing key is overwritten and a new one added; ToString is called on value, so
			// a null value throws here.
			this[name] = value.ToString();
		} else {
			Add (name, value.ToString());
		}
	}
	
	}
}
