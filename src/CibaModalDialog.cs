using System.Collections.Generic;
using UnityEngine;

public enum ModalDialogExitCode
{
    OK,
    CONFIRM,
    Close,
}

public delegate void ModalDialogExitCallback();

/// <summary>
/// A dialog shown by CibaModalDialogManager. Its buttons call Exit with their code, which runs the
/// callback given for that code and closes the dialog.
/// </summary>
public class CibaModalDialog : MonoBehaviour
{
    public string dialogName;

    Dictionary<ModalDialogExitCode, ModalDialogExitCallback> _exitCallbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();

    public CibaModalDialog SetExitCallback(ModalDialogExitCode code, ModalDialogExitCallback callback)
    {
        _exitCallbacks[code] = callback;
        return this;
    }

    public void Exit(ModalDialogExitCode code)
    {
        CibaModalDialogManager.Remove(this);
        Destroy(gameObject);

        ModalDialogExitCallback callback;
        if (_exitCallbacks.TryGetValue(code, out callback) && callback != null)
            callback();
    }
}
