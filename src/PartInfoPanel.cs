/*
 * Shows the details of one part or part design: name, type, level, power cost, sell and level-up
 * prices, deletion countdown, attributes, skills, an optional grid icon and its operation buttons.
 * Each Show variant sets the flags, fetches or builds a Part for display, then calls _Refresh.
 * _Refresh fills the texts and resizes the panel from the attribute and skill list heights plus a
 * base height measured once. Update closes the popup when the shown part leaves the warehouse, and
 * _Clear destroys display parts without a unit whenever the panel switches or hides.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartInfoPanel : MonoBehaviour {
    public Text textPartType;
    public Text textName;
    public Text textLevel;
    public Text textPowerCost;
    public Text textSellPrice;
    public Text textLevelUpCost;
    public Text textRemark;
    public CanvasGroup canvasGroup;

    public GameObject panelDesignIcon;
    public GameObject panelStateInstall;
    public GameObject panelShowPanel;

    public PartGridButton partGridButton;
    public PartAttributeListPanel panelAttributeList;
    public PartSkillListPanel panelSkillList;
    public PartInfoOperButtonList buttonList;

    /// <summary>
    /// _Clear destroys this object only when its unit is null; a part with a unit is just dropped
    /// from the panel.
    /// </summary>
    Part _part = null;
    PartData _partData = null;
    object _userData = null;
    PartDesign _design = null;

    bool _showPartGrid = false;
    bool _showStateInstall = false;
    bool _showLevelUpCost = false;
    /// <summary>
    /// Panel height left after subtracting the initial attribute list, skill list and remark
    /// heights; -1 means not yet measured.
    /// </summary>
    float _heightBase = -1;

    public Part part { get { return _part; } }
    public object userData { get { return _userData; } }
    public PartData partData { get { return _partData; } }
    public PartDesign design { get { return _design; } }
    /// <summary>
    /// Frame of the last _Refresh. Update checks warehouse membership only after a warehouse change
    /// newer than this frame.
    /// </summary>
    int _refreshFrame = -1;

    void Start() {
        // Skipped if _Refresh already measured the base height.
        if (_heightBase < 0) {
            _InitHeight();
        }
    }

    /// <summary>
    /// Must run while the lists still have their initial layout. For example, a 600-high panel with
    /// lists of 200 and 100 and a 40-high remark gives a base of 260, and later content heights are
    /// added to it.
    /// </summary>
    void _InitHeight() {
        float height = panelAttributeList.Init();
        height += panelSkillList.Init();
        height += textRemark.rectTransform.rect.height;
        _heightBase = (transform as RectTransform).rect.height - height;
    }

    void _Clear() {
        if (_part != null && _part.unit == null) {
            Destroy(_part.gameObject);
        }
        _part = null;
    }

    void Update() {
        if (_partData == null) {
            return;
        }
        // If the warehouse changed since the last refresh and no longer holds this part, for
        // example after a sale, the whole popup closes.
        if (_refreshFrame < VSWorldData.partWarehouse.refreshFrame && !VSWorldData.partWarehouse.IsInWarehouse(_partData)) {
            PartInfoPopupWindow.Hide();
            return;
        }
        // Keeps the deletion countdown text current each frame; an empty time string is shown as a
        // network error.
        if (_design == null && VSWorldData.partWarehouse.IsInDelete(_partData.id)) {
            string time = VSWorldData.partWarehouse.GetDeleteLeftTimeText(_partData.id);
            if (time == string.Empty) {
                textRemark.text = CibaLocalization.GetUI("NetworkError");
            } else {
                textRemark.text = CibaLocalization.FormatUI("PartDelete", time);
            }
        }
    }

    /// <summary>
    /// With reload the display part is rebuilt from the stored data. Without it, only the texts and
    /// layout update, as after a level-up.
    /// </summary>
    public void Refresh(bool reload) {
        if (reload) {
            _Clear();
            if (_partData == null) {
                panelShowPanel.SetActive(false);
            } else {
                panelShowPanel.SetActive(true);
                if (_partData.installOn > 0) {
                    _part = CustomUnitModelList.GetPart(_partData);
                } else {
                    _part = Part.CreateSinglePartForShow(_partData);
                }
            }
        }
        _Refresh();
    }

    void _Refresh() {
        // Stamped before any early return, so Update ignores warehouse changes that are already
        // reflected here.
        _refreshFrame = Time.frameCount;
        // With nothing to show, only an empty grid slot remains, and only if the grid is enabled.
        if (_partData == null || _part == null) {
            panelShowPanel.SetActive(false);
            if (_showPartGrid) {
                partGridButton.gameObject.SetActive(true);
                partGridButton.ShowEmpty();
            } else {
                partGridButton.gameObject.SetActive(false);
            }
            return;
        }
        panelStateInstall.SetActive(_showStateInstall && _partData.installOn > 0);
        panelDesignIcon.SetActive(_design != null);

        panelShowPanel.SetActive(true);
        string subName = _partData.name;
        // A non-empty agent name replaces the data name as the localization key.
        if (_partData.agentName != null && _partData.agentName != string.Empty) {
            subName = _partData.agentName;
        }
        string name = CibaLocalization.GetCore(_part.partType.ToString(), subName);
        textName.text = name;
        textName.color = Common.qualityColors[(int)_part.quality];
        textPartType.text = CibaLocalization.Get("PartSub", PartDefine.GetSub(_part.name).ToString());
        textPowerCost.text = CibaLocalization.Get("PowerCost") + " " + _part.powerCost.ToString();
        // Bonus levels are appended in green, e.g. level 5 with levelAdd 2 shows "5(+2)".
        textLevel.text = CibaLocalization.Get("Level") + " " + _part.level + (_part.levelAdd > 0 ? string.Format("<color=#00ff00ff>(+{0})</color>", _part.levelAdd) : string.Empty);
        if (textSellPrice != null) {
            int sell = 0;
            // Designs are priced from the design's own part data with the design sell formula.
            if (design != null) {
                sell = VSConst.GetPartDesignSellMoney(design.partData);
            } else {
                sell = VSConst.GetPartSellMoney(partData);
            }
            textSellPrice.text = CibaLocalization.Get("SellPrice") + " " + CibaLocalization.Format("MoneyText", sell);
        }
        if (textLevelUpCost != null) {
            // The level-up cost appears only when a LevelUp button is offered and the panel is not
            // showing a design.
            if (_showLevelUpCost && design == null) {
                int cost = VSConst.GetPartLevelUpCost(partData);
                textLevelUpCost.text = CibaLocalization.Get("LevelUpCost") + " " + CibaLocalization.Format("MoneyText", cost);
            } else {
                textLevelUpCost.text = string.Empty;
            }
        }
        float heightRemark = 0;
        // Parts pending deletion show a red countdown remark whose height joins the layout;
        // designs never do.
        if (_design == null && VSWorldData.partWarehouse.IsInDelete(_part.id)) {
            textRemark.gameObject.SetActive(true);
            string time = VSWorldData.partWarehouse.GetDeleteLeftTimeText(_part.id);
            if (time == string.Empty) {
                textRemark.text = CibaLocalization.GetUI("NetworkError");
            } else {
                textRemark.text = CibaLocalization.FormatUI("PartDelete", time);
            }
            textRemark.color = Color.red;
            heightRemark = textRemark.rectTransform.rect.height;
        } else {
            textRemark.gameObject.SetActive(false);
        }
        // 调整界面
        if (_heightBase < 0) {
            _InitHeight();
        }
        // Each list returns its filled height, and the panel becomes base plus content. For
        // example, base 260 with lists of 180 and 60 and no remark gives 500.
        float height = panelAttributeList.Show(_part);
        height += panelSkillList.Show(_part);
        height += heightRemark;

        RectTransform rect = (transform as RectTransform);
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, _heightBase + height);

        // The new height can push the panel past its parent, so it is clamped after resizing.
        _ClampToWindow();

        if (_showPartGrid) {
            partGridButton.gameObject.SetActive(true);
            if (_design != null) {
                partGridButton.ShowDesign(_partData, _design, null);
            } else {
                partGridButton.ShowNoState(_partData, null);
            }
        } else {
            partGridButton.gameObject.SetActive(false);
        }
    }

    protected void _ClampToWindow() {
        // A popup dialog opened as a root object has no parent rect to stay in.
        if (transform.parent == null) {
            return;
        }
        RectTransform rt = GetComponent<RectTransform>();

        Vector3 pos = rt.localPosition;
        // These are the limits that keep this rect inside the parent. With the parent spanning x
        // -400..400 and this rect 0..300 around its pivot, x is clamped to -400..100.
        Vector3 minPosition = transform.parent.GetComponent<RectTransform>().rect.min - rt.rect.min;
        Vector3 maxPosition = transform.parent.GetComponent<RectTransform>().rect.max - rt.rect.max;

        pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

        rt.localPosition = pos;
    }

    public void Hide() {
        // Only releases the display part; stored data and flags stay until the next Show.
        _Clear();
    }

    void _ShowAlpha() {
        // Fades in over 0.25 s; SetUpdate(true) makes the tween ignore time scale.
        canvasGroup.alpha = 0;
        DOVirtual.Float(0, 1, 0.25f, (float f) => {
            canvasGroup.alpha = f;
        }).SetUpdate(true);
    }

    /// <summary>
    /// Variant that also shows the part grid icon and hides the installed badge.
    /// </summary>
    public void ShowWithGrid(PartData partData, object userData, PartInfoOperButtonInfo[] buttonInfos) {
        _ShowAlpha();
        // Runs before the fields change, so the previous display part is destroyed before _part is
        // replaced.
        _Clear();

        _userData = userData;
        _partData = partData;
        _design = null;
        _showPartGrid = true;
        _showStateInstall = false;

        if (_partData.installOn > 0) {
            _part = CustomUnitModelList.GetPart(_partData);
        } else {
            _part = Part.CreateSinglePartForShow(partData);
        }
        // buttonInfos must be non-null here, because Array.FindIndex requires an array; a button
        // named LevelUp enables the cost line.
        _showLevelUpCost = System.Array.FindIndex(buttonInfos, (PartInfoOperButtonInfo b) => { return b.name == "LevelUp"; }) >= 0;
        _Refresh();
        // Buttons are built after _Refresh, once the panel state they read is in place.
        buttonList.Show(this, buttonInfos);
    }

    /// <summary>
    /// Like Show, but shows the installed badge when installOn is positive.
    /// </summary>
    public void ShowWithStateInstall(PartData partData, object userData, PartInfoOperButtonInfo[] buttonInfos) {
        _ShowAlpha();
        _Clear();

        _userData = userData;
        _partData = partData;
        _design = null;
        _showPartGrid = false;
        _showStateInstall = true;
        if (_partData.installOn > 0) {
            _part = CustomUnitModelList.GetPart(_partData);
        } else {
            _part = Part.CreateSinglePartForShow(partData);
        }
        _showLevelUpCost = System.Array.FindIndex(buttonInfos, (PartInfoOperButtonInfo b) => { return b.name == "LevelUp"; }) >= 0;
        _Refresh();
        buttonList.Show(this, buttonInfos);
    }

    public void Show(PartData partData, object userData, PartInfoOperButtonInfo[] buttonInfos) {
        _ShowAlpha();
        _Clear();

        _userData = userData;
        _partData = partData;
        _design = null;
        _showPartGrid = false;
        _showStateInstall = false;
        if (_partData.installOn > 0) {
            _part = CustomUnitModelList.GetPart(_partData);
        } else {
            _part = Part.CreateSinglePartForShow(partData);
        }
        _showLevelUpCost = System.Array.FindIndex(buttonInfos, (PartInfoOperButtonInfo b) => { return b.name == "LevelUp"; }) >= 0;
        _Refresh();
        buttonList.Show(this, buttonInfos);
    }

    /// <summary>
    /// Shows only the buttons; with _partData null, _Refresh takes its empty branch. _userData is
    /// left as it was.
    /// </summary>
    public void ShowEmpty(PartInfoOperButtonInfo[] buttonInfos) {
        _ShowAlpha();
        _Clear();
        _design = null;
        _partData = null;
        _part = null;
        _showPartGrid = false;
        _showStateInstall = false;
        buttonList.Show(this, buttonInfos);
        _showLevelUpCost = System.Array.FindIndex(buttonInfos, (PartInfoOperButtonInfo b) => { return b.name == "LevelUp"; }) >= 0;
        _Refresh();
    }

    /// <summary>
    /// Shows a part design. The design icon appears, pricing uses the design formula, and the
    /// level-up cost and deletion remark are suppressed.
    /// </summary>
    public void ShowDesign(PartData partData, PartDesign design, object userData, PartInfoOperButtonInfo[] buttonInfos) {
        _ShowAlpha();
        _Clear();

        _userData = userData;
        _partData = partData;
        _design = design;
        _showPartGrid = false;
        _showStateInstall = false;

        if (_partData.installOn > 0) {
            _part = CustomUnitModelList.GetPart(_partData);
        } else {
            _part = Part.CreateSinglePartForShow(partData);
        }
        _showLevelUpCost = System.Array.FindIndex(buttonInfos, (PartInfoOperButtonInfo b) => { return b.name == "LevelUp"; }) >= 0;
        _Refresh();
        buttonList.Show(this, buttonInfos);
    }
}
