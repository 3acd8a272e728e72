using UnityEngine;

public class CibaGlobal
{
    /// <summary>
    /// The folder that every save file is kept in.
    /// </summary>
    public static string savePath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }
}
