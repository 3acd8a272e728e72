using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Texts of the current language, read from Data/Lang/&lt;langDirName&gt;/&lt;LocateType&gt;: each file
/// holds groups of keyed texts, for example &lt;Group name="Story"&gt;&lt;Text key="S0"&gt;...&lt;/Text&gt;.
/// A missing text reads as its key.
/// </summary>
public class CibaLocalization
{
    public enum LocateType
    {
        Core = 0,
        UI = 1,
        Out2 = 2,
        Scene = 3,
    }

    public static string sceneName = string.Empty;

    public static string langDirName = "en";

    static Dictionary<string, string>[] _texts;

    static Dictionary<string, string> _Load(LocateType type)
    {
        if (_texts == null)
            _texts = new Dictionary<string, string>[4];
        if (_texts[(int)type] == null)
        {
            var dict = new Dictionary<string, string>();
            var asset = Resources.Load<TextAsset>("Data/Lang/" + langDirName + "/" + type.ToString());
            if (asset != null)
            {
                var doc = new XmlDocument();
                doc.LoadXml(asset.text);
                foreach (XmlElement group in doc.DocumentElement.ChildNodes)
                {
                    foreach (XmlElement text in group.ChildNodes)
                    {
                        dict[group.GetAttribute("name") + "/" + text.GetAttribute("key")] = text.InnerText;
                    }
                }
            }
            _texts[(int)type] = dict;
        }
        return _texts[(int)type];
    }

    static string _Find(LocateType type, string group, string key)
    {
        string text;
        return _Load(type).TryGetValue(group + "/" + key, out text) ? text : null;
    }

    public static string Get(LocateType type, string group, string key)
    {
        return _Find(type, group, key) ?? key;
    }

    public static string GetCore(string group, string key)
    {
        return Get(LocateType.Core, group, key);
    }
}
