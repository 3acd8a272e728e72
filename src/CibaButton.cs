using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that checks before it acts: UpdateState asks the check, which may set errorMsg, and
/// makes the button interactable or not. A click asks the check again, then runs the click if it
/// passes, or the error if not, so the reason can be shown.
/// </summary>
public class CibaButton : Button
{
    public Text textTitle;
    public Image imageIcon;
    public VSAudio clickAudio = VSAudio.UIButtonClick;

    [HideInInspector]
    public string errorMsg;

    Action<CibaButton> _onClick;
    Func<CibaButton, bool> _onCheck;
    Action<CibaButton> _onError;

    public void AddListener(Action<CibaButton> onClick, Func<CibaButton, bool> onCheck, Action<CibaButton> onError)
    {
        _onClick = onClick;
        _onCheck = onCheck;
        _onError = onError;
    }

    public void UpdateState()
    {
        if (_onCheck != null)
        {
            interactable = _onCheck(this);
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    protected virtual void OnClick()
    {
        UpdateState();
        if (interactable)
        {
            VSAudioPlayer.PlayOneShot(clickAudio);
            if (_onClick != null)
            {
                _onClick(this);
            }
            UpdateState();
        }
        else if (_onError != null)
        {
            _onError(this);
        }
    }
}
