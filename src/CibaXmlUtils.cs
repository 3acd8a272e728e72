/*
 * Reads typed attribute values from XmlElements and falls back to the caller's default instead of
 * throwing.
 */
using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// Attribute readers that give the default for a missing element or attribute.
/// </summary>
public class CibaXmlUtils
{
    static string _Read(XmlElement element, string name)
    {
        // GetAttribute gives an empty string for a missing attribute. So a null element, a missing
        // attribute and an empty attribute all look alike to the readers below.
        return element == null ? string.Empty : element.GetAttribute(name);
    }

    public static string ReadAttrStr(XmlElement element, string name, string defaultValue = "")
    {
        string s = _Read(element, name);
        return s == string.Empty ? defaultValue : s;
    }

    public static int ReadAttrInt(XmlElement element, string name, int defaultValue = 0)
    {
        int value;
        // Invariant culture keeps parsing the same on any device: "12" gives 12, while "12.5" or
        // "abc" gives the default.
        return int.TryParse(_Read(element, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static float ReadAttrFloat(XmlElement element, string name, float defaultValue = 0f)
    {
        float value;
        return float.TryParse(_Read(element, name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static bool ReadAttrBool(XmlElement element, string name, bool defaultValue = false)
    {
        bool value;
        return bool.TryParse(_Read(element, name), out value) ? value : defaultValue;
    }

    public static T ReadAttrEnum<T>(XmlElement element, string name, T defaultValue) where T : struct
    {
        T value;
        // Enum.TryParse here is case-sensitive, and it also accepts a number such as "1".
        return Enum.TryParse<T>(_Read(element, name), out value) ? value : defaultValue;
    }
}
