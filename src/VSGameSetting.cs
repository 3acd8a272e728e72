using UnityEngine;

/// <summary>
/// Settings of the game itself. The first start is remembered in PlayerPrefs as soon as it is
/// read, so only the very first start counts as a first play.
/// </summary>
public class VSGameSetting
{
    const string keyPlayed = "VSGameSetting_played";

    static VSGameSetting _instance;

    public bool firstPlay;

    public static VSGameSetting instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VSGameSetting();
                _instance.firstPlay = PlayerPrefs.GetInt(keyPlayed, 0) == 0;
                PlayerPrefs.SetInt(keyPlayed, 1);
            }
            return _instance;
        }
    }
}
