using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

/// <summary>
/// Texts of the current language, read from Data/Lang/&lt;langDirName&gt;/&lt;LocateType&gt;: each file
/// holds groups of keyed texts, for example &lt;Group name="Story"&gt;&lt;Text key="S0"&gt;...&lt;/Text&gt;.
/// Core texts without a group sit in the group "Default"; Scene texts are grouped by scene name.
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

    public static string Get(string group, string key)
    {
        return Get(LocateType.Core, group, key);
    }

    public static string Get(string key)
    {
        return Get(LocateType.Core, "Default", key);
    }

    public static string GetCore(string group, string key)
    {
        return Get(LocateType.Core, group, key);
    }

    public static string GetUI(string key)
    {
        return Get(LocateType.UI, "Default", key);
    }

    public static string GetScene(string key)
    {
        return Get(LocateType.Scene, sceneName, key);
    }

    /// <summary>
    /// An empty string rather than the key when the text is missing.
    /// </summary>
    public static string GetEmptyIfNull(int type, string group, string key)
    {
        return _Find((LocateType)type, group, key) ?? string.Empty;
    }

    /// <summary>
    /// Fills the text's {0}, {1}... from args; a single dictionary argument fills {name} tokens
    /// from its keys instead.
    /// </summary>
    public static string Format(LocateType type, string group, string key, params object[] args)
    {
        string text = Get(type, group, key);
        if (args.Length == 1 && args[0] is IDictionary)
        {
            foreach (DictionaryEntry one in (IDictionary)args[0])
            {
                text = text.Replace("{" + one.Key + "}", one.Value.ToString());
            }
            return text;
        }
        return string.Format(text, args);
    }

    public static string Format(string key, params object[] args)
    {
        return Format(LocateType.Core, "Default", key, args);
    }

    public static string FormatCore(string group, string key, params object[] args)
    {
        return Format(LocateType.Core, group, key, args);
    }

    public static string FormatUI(string key, params object[] args)
    {
        return Format(LocateType.UI, "Default", key, args);
    }

    public static string FormatScene(string key, params object[] args)
    {
        return Format(LocateType.Scene, sceneName, key, args);
    }

    /// <summary>
    /// Marks hyper text, written [h]text[/h], in the highlight colour.
    /// </summary>
    public static string RichTextTransHyper(string text)
    {
        return text.Replace("[h]", "<color=#00ff00ff>").Replace("[/h]", "</color>");
    }

    /// <summary>
    /// Replaces references to other texts, written {@Group/Key}, with the Core text they name.
    /// </summary>
    public static string SelfRefTrans(string text)
    {
        return Regex.Replace(text, "\\{@([^/}]+)/([^}]+)\\}", m => GetCore(m.Groups[1].Value, m.Groups[2].Value));
    }
}
