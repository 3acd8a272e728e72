using System.IO;
using System.Xml.Serialization;

public class CibaXmlSerialize
{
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
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (FileStream stream = File.Create(path))
        {
            new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }
    }
}
