/*
 * Drives a part warehouse screen. ShowView lists heavy weapon fragments through the
 * PartWarehouseView. Clicking a part opens the info popup with buttons chosen by mode and by
 * whether the part is installed. After a level-up the grid and popup refresh; after a sale the
 * popup closes and the grid reloads. World data is saved on disable or focus loss, but only once
 * ShowView has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartWarehouseMsgBox : MonoBehaviour {
    public PartWarehouseView partView;
    public enum Mode {
        Select,
        View,
    }

    Part _currentSelectPart;

    PartInfoOperButtonInfo[] _buttonInfoView_NoInstall;
    PartInfoOperButtonInfo[] _buttonInfoView_Installed;
    PartInfoOperButtonInfo[] _buttonInfoSelect_NoInstall;
    PartInfoOperButtonInfo[] _buttonInfoSelect_Installed;

    Slot _slot;
    Mode _mode;
    bool _inShow;

    /// <summary>
    /// The four button sets are built once; Sell is offered only in view mode for parts whose
    /// installOn is 0.
    /// </summary>
    void Awake() {
        _buttonInfoView_NoInstall = new PartInfoOperButtonInfo[]{
            new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post),
            new PartInfoOperButtonInfoLevel(OperButton_OnClickLevelUp_Post),
        };
        _buttonInfoView_Installed = new PartInfoOperButtonInfo[]{
            new PartInfoOperButtonInfoLevel(OperButton_OnClickLevelUp_Post),
        };
        _buttonInfoSelect_NoInstall = new PartInfoOperButtonInfo[]{
            new PartInfoOperButtonInfo(){ name = "Select", onClick = _OperButton_OnClickSelect, onCheck = null },
        };
        _buttonInfoSelect_Installed = new PartInfoOperButtonInfo[] {
            new PartInfoOperButtonInfo(){ name = "Close", onClick = _OperButton_OnClickClose },
        };
    }

    public void ShowView() {
        _inShow = true;
        _mode = Mode.View;
        _slot = null;

        PartViewFilter viewFilter = new PartViewFilter(PartFragmentType.WeaponHeavy);
        partView.Show(viewFilter, true, _OnClickPartButton, null);
    }

    void Update() {
    }

    void _OnClickPartButton(PartGridButton button) {
        PartInfoOperButtonInfo[] p = null;
        if (_mode == Mode.Select) {
            p = button.partData.installOn > 0 ? _buttonInfoSelect_Installed : _buttonInfoSelect_NoInstall;
        } else {
            p = button.partData.installOn > 0 ? _buttonInfoView_Installed : _buttonInfoView_NoInstall;
        }

        // The popup is anchored half a button height below the button's position and hangs
        // downward; _slot is passed as the panel's userData.
        PartInfoPopupWindow.Show(button.transform.position - new Vector3(0, (button.transform as RectTransform).rect.height / 2), true).ShowWithStateInstall(button.partData, _slot, p);
    }

    public void OperButton_OnClickLevelUp_Post(PartInfoOperButton button) {
        partView.Refresh();
        // Refresh(false) keeps the display part and updates only the texts and layout, so the
        // raised level shows without a rebuild.
        button.panelPartInfo.Refresh(false);
    }

    public void OperButton_OnClickSell_Post(PartInfoOperButton button) {
        PartInfoPopupWindow.Hide();
        // Hides the popup first, since the sold part is no longer in the warehouse, then rebuilds
        // the grid.
        partView.Reload();
    }

    void _OperButton_OnClickClose(PartInfoOperButton button) {
        PartInfoPopupWindow.Hide();
    }

    void _OperButton_OnClickSelect(PartInfoOperButton button) {
    }

    void OnDisable() {
        // _inShow is set by ShowView and never reset here, so every later disable also saves.
        if (_inShow) {
            VSWorldData.SaveAll();
        }
    }

    void OnApplicationFocus(bool focus) {
        if (!focus && _inShow) {
            VSWorldData.SaveAll();
        }
    }
}
