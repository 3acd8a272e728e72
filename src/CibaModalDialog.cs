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
/// A dialog shown by CibaModalDialogManager. Its buttons call Exit with their code, which closes
/// the dialog and runs the callback given for that code.
/// </summary>
public class CibaModalDialog : MonoBehaviour
{
    public string dialogName;

    public object id;

    Dictionary<ModalDialogExitCode, ModalDialogExitCallback> _exitCallbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();

    System.Action<CibaModalDialog> _onHide;

    public CibaModalDialog SetExitCallback(ModalDialogExitCode code, ModalDialogExitCallback callback)
    {
        _exitCallbacks[code] = callback;
        return this;
    }

    /// <summary>
    /// Ties the dialog to an owner, so CibaModalDialogManager.Exit(owner) can close it.
    /// </summary>
    public CibaModalDialog SetId(object id)
    {
        this.id = id;
        return this;
    }

    /// <summary>
    /// Runs as the dialog closes, whatever the exit code.
    /// </summary>
    public CibaModalDialog OnHide(System.Action<CibaModalDialog> onHide)
    {
        _onHide = onHide;
        return this;
    }

    public T Get<T>()
    {
        return GetComponentInChildren<T>(true);
    }

    public void Exit(ModalDialogExitCode code)
    {
        CibaModalDialogManager.Remove(this);
        if (_onHide != null)
            _onHide(this);
        Destroy(gameObject);

        ModalDialogExitCallback callback;
        if (_exitCallbacks.TryGetValue(code, out callback) && callback != null)
            callback();
    }
}
