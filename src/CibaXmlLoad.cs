/*
 * Reads and writes XmlDocuments either as save files at CibaXmlFile's paths or as the text assets
 * of a Resources folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class CibaXmlLoad
{
    public static XmlDocument LoadFromSavePath(string filename)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(CibaXmlFile.GetPathInSavePath(filename));
        return doc;
    }

    public static void SaveToSavePath(XmlDocument doc, string filename)
    {
        string path = CibaXmlFile.GetPathInSavePath(filename);
        // A save name may hold a folder, so the folder is created first; a folder that already
        // exists is left as it is.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        doc.Save(path);
    }

    /// <summary>
    /// Every XML asset in a Resources folder, by file name.
    /// </summary>
    public static Dictionary<string, XmlDocument> LoadAllFromAsset(string path)
    {
        var dict = new Dictionary<string, XmlDocument>();
        foreach (TextAsset asset in Resources.LoadAll<TextAsset>(path))
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(asset.text);
            // When two assets share a name, the one loaded last wins.
            dict[asset.name] = doc;
        }
        return dict;
    }
}
