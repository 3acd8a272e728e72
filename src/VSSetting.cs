/*
 * Holds mode and mission choices as static state. The isHard and missionSelect setters write
 * through to PlayerPrefs, and Load reads both back. SetHardMode goes through the same setter,
 * while IsHard only reads the field. The tutorial reward string lives only in PlayerPrefs and
 * reads as empty when unset, and the flags at the bottom are kept in memory without being saved.
 */
using System;
using UnityEngine;


class VSSetting
{
    static bool _isHard = false;
    static int _missionSelect = 0;


    public static bool IsHard()
    {
        return _isHard;
    }
    public static void SetHardMode(bool isHardMode)
    {
        _isHard = isHardMode;

        // Going through the property also writes the value to PlayerPrefs.
        isHard = isHardMode;
    }

    public static bool isHard
    {
        get 
        {
            return _isHard;
        }
        set
        {
            _isHard = value;

            // PlayerPrefs holds this in memory until it is saved, which Unity does on a clean quit
            // or on an explicit PlayerPrefs.Save.
            PlayerPrefs.SetInt("VSSetting_isHard", _isHard ? 1 : 0);
        }
    }

    public static int missionSelect
    {
        get
        {
            return _missionSelect;
        }
        set
        {
            _missionSelect = value;

            PlayerPrefs.SetInt("VSSetting_missionSelect", _missionSelect);
        }
    }

    public static string tutorialRewardM1
    {
        get
        {
            string str = String.Empty;

            if (PlayerPrefs.HasKey("VSSetting_tutorialRewardM1"))
            { 
                str = PlayerPrefs.GetString("VSSetting_tutorialRewardM1");
            }

            return str;
        }
        set
        {
            PlayerPrefs.SetString("VSSetting_tutorialRewardM1", value);
        }
    }


    /// <summary>
    /// Reads back what isHard and missionSelect saved. The mission defaults to 1.
    /// </summary>
    public static void Load()
    {
        _isHard = PlayerPrefs.GetInt("VSSetting_isHard", 0) == 1;
        _missionSelect = PlayerPrefs.GetInt("VSSetting_missionSelect", 1);
    }

    public static bool loadingDirectToMainMenu = true;          // 可能意味着战斗结束后回到主界面加载

    public static bool missionPrepareViewOnly = false;

    public static bool tutorialBattle = false;

    public static bool isEndlessMode = false;
};
