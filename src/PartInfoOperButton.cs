/*
 * A part info window button driven by a PartInfoOperButtonInfo. Show sets its icon, its localized
 * title and whether it can be pressed. A click either runs the info's action and checks again, or
 * plays the error sound and pops up errorMsg.
 */
using UnityEngine;

/// <summary>
/// 部件信息窗口里面的操作按钮
/// </summary>
public class PartInfoOperButton : CibaButton
{
    public void Show(PartInfoPanel panelPartInfo, PartInfoOperButtonInfo buttonInfo)
    {
        this.panelPartInfo = panelPartInfo;

        if(imageIcon != null)
        {
            imageIcon.sprite = Resources.Load<Sprite>("GUI/PartOperIcon/" + buttonInfo.name);
            // Icons load from GUI/PartOperIcon first, and from GUI/OperIcon if that fails.
            if(imageIcon.sprite == null)
                imageIcon.sprite = Resources.Load<Sprite>("GUI/OperIcon/" + buttonInfo.name);
        }

        if(textTitle != null)
            textTitle.text = CibaLocalization.Get("PartOper", buttonInfo.name);

        _buttonInfo = buttonInfo;

        if(_buttonInfo.onCheck != null)
            interactable = _buttonInfo.onCheck(this);
    }

    protected override void OnClick()
    {
        if(interactable)
        {
            VSAudioPlayer.PlayOneShot(_buttonInfo.audioClick, 1);

            if(_buttonInfo.onClick != null)
                _buttonInfo.onClick(this);

            // Checking again after the action updates the button, for example once a level-up has
            // spent the money.
            if(_buttonInfo.onCheck != null)
                interactable = _buttonInfo.onCheck(this);
        }
        else
        {
            VSAudioPlayer.PlayOneShot(_buttonInfo.audioError, 1);

            if(errorMsg != null)
            {
                Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint
                    ((transform as RectTransform), new Vector2(0, 1), 0);
                CibaPopupTextWindow.ShowMsg(errorMsg, point);
            }
        }
    }

    [HideInInspector]
    public PartInfoPanel panelPartInfo;

    private PartInfoOperButtonInfo _buttonInfo;
}
