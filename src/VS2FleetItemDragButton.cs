/*
 * Shows one fleet item and carries it between slots by dragging. Show, ShowEmpty and Hide set the
 * item, and _SetState broadcasts it to the button's display components. A click opens a
 * type-specific info popup with a button set built in Awake. A drag is checked and announced in
 * OnBeginDrag, follows the pointer in OnDrag, and ends either through Drop, called by the target
 * slot's OnDrop, or through OnEndDrag. Both restore the parent and announce EndDrag, and
 * inDragging lets only the first of them run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VS2FleetItemDragButton : MonoBehaviour, IPointerClickHandler,
    IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// The layer the button is lifted into while dragged, and the area the drag is clamped to.
    /// </summary>
    Transform _uiRoot;

    /// <summary>
    /// Parent saved when a drag starts and restored when it ends.
    /// </summary>
    Transform _orignParent;

    [HideInInspector]
    public bool inDragging = false;

    /// <summary>
    /// Null after Hide, VS2GenericSource.EMPTY after ShowEmpty.
    /// </summary>
    public VS2GenericSource source;

    public IVS2FleetItemSlot itemSlot;

    public VS2GenericOperButtonInfo[] buttonInfoUnit;

    public VS2GenericOperButtonInfo[] buttonInfoUnitLocked;

    public VS2GenericOperButtonInfo[] buttonInfoCustomUnit;

    public void Awake()
    {
        // VS2FleetMain.instance and its ui must exist before any button wakes.
        _uiRoot = VS2FleetMain.instance.ui.uiRoot;

        // Popup button sets: units, turrets and skills in the fleet get level up, driver up and
        // close; those not in it get unlock and close; custom units get edit and close.
        buttonInfoUnit = new VS2GenericOperButtonInfo[]
        {
            new VS2GenericOperButtonInfoLevelUp(OperButton_OnClickLevelUp_Post),
            new VS2GenericOperButtonInfo()
            {
                name = "DriverUp",
                onClick = OperButton_OnClickDriverUp,
            },
            new VS2GenericOperButtonInfo()
            {
                name = "Close",
                onClick = OperButton_OnClickClose,
            },
         };

        buttonInfoUnitLocked = new VS2GenericOperButtonInfo[]
        {
            new VS2GenericOperButtonInfoUnlock(OperButton_OnClickLock_Post),
            new VS2GenericOperButtonInfo()
            {
                name = "Close",
                onClick = OperButton_OnClickClose,
            },
         };

        buttonInfoCustomUnit = new VS2GenericOperButtonInfo[]
        {
            new VS2GenericOperButtonInfo()
            {
                name = "CustomUnitEdit",
                onClick = OperButton_OnClickCustomUnitEdit,
            },
            new VS2GenericOperButtonInfo()
            {
                name = "Close",
                onClick = OperButton_OnClickClose,
            },
         };
    }

    public void Refresh()
    {
        _SetState();
    }

    //
    // Public Methods
    //
    public void Init(IVS2FleetItemSlot srcSlot)
    {
        // 所属的Slot
        this.itemSlot = srcSlot;
    }

    public void Hide()
    {
        this.source = null;
        this.gameObject.SetActive(false);
    }

    public void ShowEmpty()
    {
        this.gameObject.SetActive(true);
        this.source = VS2GenericSource.EMPTY;

        _SetState();

        // An empty button lets raycasts through, so clicks and drops land on the slot beneath it.
        this.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public bool isEmpty
    {
        get
        {
            // A reference test against the shared EMPTY sentinel.
            return source == VS2GenericSource.EMPTY;
        }
    }

    public void Show(VS2GenericSource source)
    {
        if (source == null)
        {
            ShowEmpty();
            return;
        }

        this.gameObject.SetActive(true);
        this.source = source;

        _SetState();

        this.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    //
    // Protected Methods
    //
    protected void _SetState()
    {
        // Reaches this object and all its children; DontRequireReceiver keeps it silent when none
        // of them handles MC_Show.
        this.BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
    }

    //
    // MonoBehaviour
    //

    void Update()
    {
    }

    //
    // IPointerClickHandler
    //
    public void OnPointerClick(PointerEventData eventData)
    {
        // Prevent Click While Dragging
        if (inDragging)
            return;

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        if (source != null && source.isUse)
            VS2FleetUIEvent.ChangeItemType(source.type);

        // Popup
        var inBattleFleet = source.isUse;
        // Items in the battle fleet open their popup below the button, others above.
        var dir = inBattleFleet ? new Vector2(0, -1) : new Vector2(0, 1);
        var popupPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, dir, 20f);

        // While a PopupUnitInfoWindow is open, any click ends here, after its sound and type
        // change.
        if (CibaModalDialogManager.IsInShown("PopupUnitInfoWindow"))
            return;

        // 战舰 && 炮台
        if (source.type == GenericType.Unit || source.type == GenericType.Turret)
        {
            // The popup is given this button through SetId, and the close, driver-up and lock
            // handlers later call Exit with this same button.
            CibaModalDialogManager.Show("PopupUnitInfoWindow").
                SetId(this).
                Get<CibaPopupWindow>().
                Show(popupPoint, inBattleFleet, true).
                GetComponent<VS2GenericInfoMainPanel>().
                Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
        } // 技能
        else if (source.type == GenericType.BaseSkill)
        {
            CibaModalDialogManager.Show("PopupSkillInfoWindow").
                SetId(this).
                Get<CibaPopupWindow>().
                Show(popupPoint, inBattleFleet, true).
                GetComponent<VS2GenericInfoMainPanel>().
                Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
        }
        // 自制战舰
        else if (source.type == GenericType.CustomUnit)
        {
            CibaModalDialogManager.Show("PopupCustomUnitInfoWindow").
                SetId(this).
                Get<CibaPopupWindow>().
                Show(popupPoint, inBattleFleet, true).
                GetComponent<VS2GenericInfoMainPanel>().
                Show(source, buttonInfoCustomUnit);
        }
    }

    void OperButton_OnClickClose(VS2GenericOperButton button)
    {
        CibaModalDialogManager.Exit(this, ModalDialogExitCode.OK);
    }

    void OperButton_OnClickCustomUnitEdit(VS2GenericOperButton button)
    {
        // Selects the custom unit by id for the editor scene, then loads that scene.
        VSUnitEditorMain.unitSelect = source.id;
        VSLoadingPanel.Load("VSUnitEditor");
    }

    void OperButton_OnClickDriverUp(VS2GenericOperButton button)
    {
        // Ignored while any fleet drag is running.
        if (VS2FleetUIEvent.inDragging)
            return;

        CibaModalDialogManager.Exit(this, ModalDialogExitCode.OK);
        VS2FleetMain.instance.OpenDriverUp(source);
    }

    void OperButton_OnClickLevelUp_Post(VS2GenericOperButton button)
    {
        Refresh();
    }

    void OperButton_OnClickLock_Post(VS2GenericOperButton button)
    {
        // Closes the popup and re-announces the item type after an unlock.
        CibaModalDialogManager.Exit(this, ModalDialogExitCode.OK);
        VS2FleetUIEvent.ChangeItemType(source.type);
    }

    /// <summary>
    /// Called by the target slot's OnDrop. Unity raises the drop before the end-drag event, so
    /// OnEndDrag then finds inDragging false and skips its cancel sound.
    /// </summary>
    public void Drop()
    {
        if (!inDragging)
            return;

        var dragButton = this;
        dragButton.inDragging = false;

        dragButton.transform.SetParent(_orignParent);
        dragButton.transform.localPosition = Vector3.zero;
        VS2FleetUIEvent.EndDrag(dragButton.source);

        dragButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    //
    // Drag Callbacks
    //

    #region IEndDragHandler member

    public void OnEndDrag(PointerEventData eventData)
    {
        // Still dragging here only when no slot accepted the drop, so the button snaps home with
        // the cancel sound.
        if (!inDragging)
            return;

        var dragButton = this;
        dragButton.inDragging = false;

        dragButton.transform.SetParent(_orignParent);
        dragButton.transform.localPosition = Vector3.zero;
        VS2FleetUIEvent.EndDrag(dragButton.source);

        dragButton.GetComponent<CanvasGroup>().blocksRaycasts = true;

        // SE
        VSAudioPlayer.PlayOneShot(VSAudio.UICancel);
    }

    #endregion

    #region IBeginDragHandler member

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Reset first so a drag refused below never leaves the button flagged as dragging; a drag
        // still in progress keeps its flag for the duplicate check below.
        if (!VS2FleetUIEvent.inDragging)
            inDragging = false;

        // Null, Base and out-of-fleet items are refused with the error sound; inDragging stays
        // false, so OnDrag, Drop and OnEndDrag then do nothing for this gesture.
        if (this.source == null || this.source.type == GenericType.Base || !this.source.isInFleet)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            eventData.dragging = false;
            return;
        }

        // Skill
        if (source.type == GenericType.BaseSkill && source.isUse)
        {
            var popupPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0, -1.25f), 0);
            CibaPopupTextWindow.ShowMsgWithKey("BaseSkillRemoveForbid", popupPoint);

            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            eventData.dragging = false;
            return;
        }

        // Turret
        if (source.type == GenericType.Turret && source.isUse)
        {
            var popupPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0, -1.25f), 0);
            CibaPopupTextWindow.ShowMsgWithKey("TurretRemoveForbid", popupPoint);

            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            eventData.dragging = false;
            return;
        }

        // Unit
        if (source.type == GenericType.Unit && source.isUse)
        {
            var popupPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0, -1.25f), 0);
            CibaPopupTextWindow.ShowMsgWithKey("UnitRemoveForbid", popupPoint);

            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            eventData.dragging = false;
            return;
        }

        // Dupicate
        if (inDragging)
        {
            eventData.dragging = false;
            return;
        }

        // Drag
        if (source != null && source.isUse)
            VS2FleetUIEvent.ChangeItemType(source.type);

        // Raycasts pass through while dragging, so the slot under the pointer gets OnDrop. As the
        // last sibling under _uiRoot, the button draws above the other UI.
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        VS2FleetUIEvent.BeginDrag(this.source);

        this.inDragging = true;

        _orignParent = transform.parent;
        transform.SetParent(_uiRoot);
        transform.SetAsLastSibling();
    }

    #endregion

    #region IDragHandler member

    public void OnDrag(PointerEventData eventData)
    {
        // Base can't be dragged
        if (source.type == GenericType.Base)
        {
            eventData.dragging = false;
            return;
        }

        if (!inDragging)
            return;

        RectTransform rect = this.GetComponent<RectTransform>();

        Vector3 globalMousePos;
        // Moves the button's pivot to the pointer on the button's plane, then clamps it.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, eventData.position, eventData.pressEventCamera, out globalMousePos);
        rect.position = globalMousePos;

        transform.SetAsLastSibling();

        _ClampToWindow();
    }

    void _ClampToWindow()
    {
        RectTransform rt = this.GetComponent<RectTransform>();
        Vector3 pos = rt.localPosition;

        // Bounds for localPosition in _uiRoot's space that keep the whole button inside it. With a
        // root rect min of (-540, -960) and a button rect min of (-50, -50), x cannot go below
        // -490 nor y below -910.
        Vector3 minPosition = _uiRoot.GetComponent<RectTransform>().rect.min - rt.rect.min;
        Vector3 maxPosition = _uiRoot.GetComponent<RectTransform>().rect.max - rt.rect.max;

        pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

        rt.localPosition = pos;
    }

    #endregion
}
