using UnityEngine;

/// <summary>
/// A bool kept in PlayerPrefs under its key as 1 or 0. Load reads it, with a default for a key
/// never saved; setting the value saves it.
/// </summary>
public class CibaPerfBool
{
    string _key;
    bool _val;

    public CibaPerfBool(string key)
    {
        _key = key;
    }

    public void Load(bool defaultValue)
    {
        _val = PlayerPrefs.GetInt(_key, defaultValue ? 1 : 0) == 1;
    }

    public bool val
    {
        get
        {
            return _val;
        }
        set
        {
            _val = value;

            PlayerPrefs.SetInt(_key, _val ? 1 : 0);
        }
    }

    public static implicit operator bool(CibaPerfBool b)
    {
        return b.val;
    }
}
