using UnityEngine;

public class CibaGlobal
{
    /// <summary>
    /// Set while the game is paused; a scene that opens clears it.
    /// </summary>
    public static bool pause;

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
