using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows dialogs by name: each is the prefab at ModalDialog/&lt;name&gt; in Resources, opened on top of
/// the scene and named after itself.
/// </summary>
public class CibaModalDialogManager
{
    static List<CibaModalDialog> _shown = new List<CibaModalDialog>();

    static CibaModalDialog _Create(string name)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("ModalDialog/" + name));
        go.name = name;
        CibaModalDialog dialog = go.GetComponent<CibaModalDialog>();
        dialog.dialogName = name;
        _shown.Add(dialog);
        return dialog;
    }

    /// <summary>
    /// The older way of showing a dialog: the callbacks are given for each exit code at once.
    /// </summary>
    public static GameObject ShowOld(string name, Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callbacks)
    {
        CibaModalDialog dialog = _Create(name);
        foreach (var one in callbacks)
        {
            dialog.SetExitCallback(one.Key, one.Value);
        }
        return dialog.gameObject;
    }

    public static void Remove(CibaModalDialog dialog)
    {
        _shown.Remove(dialog);
    }
}
