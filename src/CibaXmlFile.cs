using System.IO;
using System.Linq;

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

    public static bool ExistsDirInSavePath(string dirname)
    {
        return Directory.Exists(Path.Combine(CibaGlobal.savePath, dirname));
    }

    /// <summary>
    /// The save names of the files in a folder of the save path, folder included; none when the
    /// folder is missing.
    /// </summary>
    public static string[] GetFileNameInSavePath(string dirname)
    {
        string dir = Path.Combine(CibaGlobal.savePath, dirname);
        if (!Directory.Exists(dir))
            return new string[0];
        return Directory.GetFiles(dir, "*.xml").Select(f => dirname + "/" + Path.GetFileNameWithoutExtension(f)).OrderBy(f => f).ToArray();
    }
}
