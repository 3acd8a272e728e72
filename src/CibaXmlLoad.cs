using System.Xml;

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
        doc.Save(CibaXmlFile.GetPathInSavePath(filename));
    }
}
