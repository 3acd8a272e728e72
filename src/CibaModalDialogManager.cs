using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows dialogs by name: each is the prefab at ModalDialog/&lt;name&gt; in Resources, opened on top of
/// the scene as a root object named after itself.
/// </summary>
public class CibaModalDialogManager
{
    static List<CibaModalDialog> _shown = new List<CibaModalDialog>();

    public static CibaModalDialog Show(string name)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("ModalDialog/" + name));
        go.name = name;
        CibaModalDialog dialog = go.GetComponent<CibaModalDialog>();
        dialog.dialogName = name;
        _shown.RemoveAll(d => d == null);
        _shown.Add(dialog);
        return dialog;
    }

    /// <summary>
    /// The older way of showing a dialog: the callbacks are given for each exit code at once.
    /// </summary>
    public static GameObject ShowOld(string name, Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callbacks)
    {
        CibaModalDialog dialog = Show(name);
        foreach (var one in callbacks)
        {
            dialog.SetExitCallback(one.Key, one.Value);
        }
        return dialog.gameObject;
    }

    public static CibaMessageBox Show_MessageBoxOK()
    {
        return (CibaMessageBox)Show("MessageBoxOK");
    }

    public static CibaMessageBox Show_MessageBoxYesNo()
    {
        return (CibaMessageBox)Show("MessageBoxYesNo");
    }

    public static bool IsInShown(string name)
    {
        _shown.RemoveAll(d => d == null);
        return _shown.Exists(d => d.dialogName == name);
    }

    /// <summary>
    /// Closes the dialog tied to owner by SetId, or the one that holds owner; false when there is
    /// none.
    /// </summary>
    public static bool Exit(Component owner, ModalDialogExitCode code = ModalDialogExitCode.Close)
    {
        _shown.RemoveAll(d => d == null);
        CibaModalDialog dialog = _shown.Find(d => ReferenceEquals(d.id, owner));
        if (dialog == null)
            dialog = owner.GetComponentInParent<CibaModalDialog>();
        if (dialog == null)
            return false;
        dialog.Exit(code);
        return true;
    }

    public static void Remove(CibaModalDialog dialog)
    {
        _shown.Remove(dialog);
    }
}
