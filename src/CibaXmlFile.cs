using System.IO;

/// <summary>
/// Save files are XML files named &lt;name&gt;.xml under the save path; a name may hold a folder.
/// </summary>
public class CibaXmlFile
{
    public static string GetPathInSavePath(string filename)
    {
        return Path.Combine(CibaGlobal.savePath, filename + ".xml");
    }

    public static bool ExistsInSavePath(string filename)
    {
        return File.Exists(GetPathInSavePath(filename));
    }
}
