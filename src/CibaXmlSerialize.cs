/*
 * Turns objects of T to and from XML with XmlSerializer, either as save files at CibaXmlFile's
 * paths or from the text assets of Resources. A new serializer is built for each call.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class CibaXmlSerialize
{
    public delegate void LoadCallback<T>(string name, T info);

    public static T LoadFromSavePath<T>(string filename)
    {
        using (FileStream stream = File.OpenRead(CibaXmlFile.GetPathInSavePath(filename)))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }

    public static void SaveToSavePath<T>(T obj, string filename)
    {
        string path = CibaXmlFile.GetPathInSavePath(filename);
        // A save name may hold a folder, so the folder is created first. File.Create then replaces
        // any file already at that path.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (FileStream stream = File.Create(path))
        {
            new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }
    }

    public static T LoadFromAsset<T>(string path)
    {
        return _Deserialize<T>(Resources.Load<TextAsset>(path));
    }

    /// <summary>
    /// Reads every asset in a Resources folder and hands each to the callback with its file name.
    /// </summary>
    public static void LoadAllFromAsset<T>(string path, LoadCallback<T> callback)
    {
        foreach (TextAsset asset in Resources.LoadAll<TextAsset>(path))
        {
            // Each asset is deserialized before the callback sees it, so an asset that fails to
            // deserialize stops the loop with its exception.
            callback(asset.name, _Deserialize<T>(asset));
        }
    }

    static T _Deserialize<T>(TextAsset asset)
    {
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
