/*
 * A button that runs one operation described by a VS2GenericOperButtonInfo. Show sets the icon and
 * localized title from the info's name, and sets interactable from the info's check. Clicking an
 * interactable button plays the click sound, runs the action and checks again. Clicking a disabled
 * one plays the error sound and pops up the errorMsg that the check left on the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericOperButton : CibaButton {
    private VS2GenericOperButtonInfo _buttonInfo;

    [HideInInspector]
    public VS2GenericInfoMainPanel panelInfo;

    public void Show(VS2GenericInfoMainPanel panelInfo, VS2GenericOperButtonInfo buttonInfo) {
        this.panelInfo = panelInfo;

        if (imageIcon != null) {
            imageIcon.sprite = Resources.Load<Sprite>("GUI/GenericOperIcon/" + buttonInfo.name);

            // The icon is looked up under GenericOperIcon first and under OperIcon only if that
            // load returns null.
            if (imageIcon.sprite == null) {
                imageIcon.sprite = Resources.Load<Sprite>("GUI/OperIcon/" + buttonInfo.name);
            }
        }

        if (textTitle != null) {
            textTitle.text = CibaLocalization.Get("GenericOper", buttonInfo.name);
        }

        this._buttonInfo = buttonInfo;
        if (_buttonInfo.onCheck != null) {
            this.interactable = _buttonInfo.onCheck(this);
        } else {
            this.interactable = true;
        }
    }

    protected override void OnClick() {
        if (this.interactable) {
            VSAudioPlayer.PlayOneShot(_buttonInfo.audioClick, 1.0f);
            if (_buttonInfo.onClick != null) {
                _buttonInfo.onClick(this);
            }

            // Checking again after the action lets one click disable the button, for example a
            // level up that spends the last of the money.
            if (_buttonInfo.onCheck != null) {
                this.interactable = _buttonInfo.onCheck(this);
            }
        } else {
            VSAudioPlayer.PlayOneShot(_buttonInfo.audioError, 1.0f);

            Vector2 msgPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0f, 1f), 0);
            if (errorMsg != null) {
                CibaPopupTextWindow.ShowMsg(errorMsg, msgPoint);
            }
        }
    }
}
