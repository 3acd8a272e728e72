/*
 * A draggable grid cell for a warehouse part in the unit editor. It draws much like the plain grid
 * button, but its state badge shows only whether a delete countdown is running. A drag lifts the
 * cell onto the editor's UI root and makes it follow the pointer, clamped inside that root. On end
 * or Drop, the cell goes back to its earlier parent at the local origin, and VSUnitEditorUIEvent
 * is told when the drag begins and ends. Awake needs VSUnitEditorMain.instance to exist, and Init
 * supplies the click handler and the source slot.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 部件展示窗口里面的一个部件按钮
/// 
/// 这里指定的部件，在部件升级装备消除等全局性的事件之前都是不变的
/// </summary>
public class PartGridDragButton : MonoBehaviour, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Image imagePartIcon;
    public Image imageQuality;
    public Image imageState;

    public Text textLevel;

    public Image imageType;

    public Image imageDeleteMask;
    public Sprite[] spriteState;

    public PartData partData
    {
        get { return _partData; }
    }

    public IPartSlot srcSlot
    {
        get { return _srcSlot; }
    }

    public void Awake()
    {
        _uiRoot = VSUnitEditorMain.instance.ui.uiRoot;
    }

    public void Refresh()
    {
        _SetState();
    }

    public void Init(Action<PartGridDragButton> onClick, IPartSlot srcSlot)
    {
        _onClick = onClick;
        _srcSlot = srcSlot;
    }

    public void Hide()
    {
        // Clearing the part before hiding means drags are refused until Show sets a part again.
        _partData = null;

        gameObject.SetActive(false);
    }

    public void Show(int partId)
    {
        Show(VSWorldData.partWarehouse.Get(partId));
    }

    public void Show(PartData part)
    {
        gameObject.SetActive(true);

        _partData = part;
        _SetState();
    }

    protected void _SetState()
    {
        if(_partData == null)
        {
            imageState.sprite = spriteState[0];
            imagePartIcon.sprite = Resources.Load<Sprite>("GUI/CommonIcon/None");
            imageQuality.enabled = false;
            if(textLevel != null)
                textLevel.text = string.Empty;
            imageType.enabled = false;
            imageDeleteMask.gameObject.SetActive(false);
        }
        else
        {
            imageType.enabled = true;
            imageType.sprite = Resources.Load<Sprite>("GUI/PartSubIcon/" + _partData.sub);
            imageQuality.enabled = true;

            string icon = PartDefine.GetIcon(_partData.name);
            if(icon == string.Empty)
                icon = "GUI/PartIcon/" + _partData.name;
            imagePartIcon.sprite = Resources.Load<Sprite>(icon);

            if(imagePartIcon.sprite == null)
                imagePartIcon.sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown");
            imageQuality.color = CibaColor.Alpha(PartQuality.GetColor(_partData.quality), imageQuality.color.a);

            if(textLevel != null)
                textLevel.text = _partData.level.ToString();

            if(VSWorldData.partWarehouse.IsInDelete(_partData))
            {
                imageDeleteMask.gameObject.SetActive(true);
                imageDeleteMask.fillAmount = 
                    VSWorldData.partWarehouse.GetDeleteLeftTimeRatio(_partData.id);
                // Here index 1 marks deletion and 0 is neutral, so this button uses only the first
                // two state sprites.
                imageState.sprite = spriteState[1];
            }
            else
            {
                imageDeleteMask.gameObject.SetActive(false);
                imageState.sprite = spriteState[0];
            }
        }
    }

    private void Update()
    {
        if(imageDeleteMask.gameObject.activeSelf)
            imageDeleteMask.fillAmount = 
                VSWorldData.partWarehouse.GetDeleteLeftTimeRatio(_partData.id);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks that arrive while a drag is active are ignored.
        if(_onClick != null && !inDragging)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1);
            _onClick(this);
        }
    }

    [HideInInspector] public bool inDragging = false;

    /// <summary>
    /// Ends a drag in the same way as OnEndDrag but without the cancel sound, and does nothing if
    /// no drag is active.
    /// </summary>
    public void Drop()
    {
        if(!inDragging)
            return;

        inDragging = false;
        // Returns the cell to the parent saved at drag start, centred at its local origin.
        transform.SetParent(_orignParent);
        transform.localPosition = Vector3.zero;

        VSUnitEditorUIEvent.EndDrag(_partData);

        // Restores the raycast blocking that was turned off at drag start.
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(!inDragging)
            return;

        inDragging = false;
        transform.SetParent(_orignParent);
        transform.localPosition = Vector3.zero;

        VSUnitEditorUIEvent.EndDrag(_partData);

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        VSAudioPlayer.PlayOneShot(VSAudio.UICancel, 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Empty cells and main frame parts are refused by clearing the event's dragging flag.
        if(_partData == null || _partData.sub == PartSub.MainFrame)
        {
            eventData.dragging = false;
            return;
        }

        // A second begin while already dragging is refused in the same way.
        if(inDragging)
        {
            eventData.dragging = false;
            return;
        }

        inDragging = false;

        // 处于删除倒计时 不做任何操作
        if(VSWorldData.partWarehouse.IsInDelete(_partData))
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIError, 1);
            // The popup is placed half the cell's rect height above the cell's position.
            CibaPopupTextWindow.ShowMsgWithKey("PartInDelete", 
                (Vector2)(transform.position + new Vector3(0, (transform as RectTransform).rect.height / 2, 0)));
            eventData.dragging = false;
            return;
        }

        // 没装配的部分才检测
        if(_partData.installOn == 0)
        {
            // Only uninstalled parts are checked, and they are checked against the unit being
            // edited. A part is refused when its power cost plus the unit's current use would
            // exceed supply: a cost of 3 with 8 of 10 already used gives 11, which is more than
            // 10.
            CustomUnit customUnit = CustomUnitModelList.Get(VSUnitEditorUIEvent.curUnitId);
            // 耗电不足 不做任何操作
            if(PartDefine.GetPowerCost(_partData.name) + customUnit.curPowerUsed > customUnit.powerSupply)
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIError, 1);
                CibaPopupTextWindow.ShowMsgWithKey("NoEnoughPower", 
                    (Vector2)(transform.position + new Vector3(0, (transform as RectTransform).rect.height / 2, 0)));
                eventData.dragging = false;
                return;
            }

            // 等级不足 不做任何操作
            if(_partData.level > customUnit.rootPart.level )
            {
                // A part whose level is above the unit's root part level is refused, while an
                // equal level passes.
                VSAudioPlayer.PlayOneShot(VSAudio.UIError, 1);
                CibaPopupTextWindow.ShowMsgWithKey("MainFrameLevelLimit", 
                    (Vector2)(transform.position + new Vector3(0, (transform as RectTransform).rect.height / 2, 0)));
                eventData.dragging = false;
                return;
            }
        }

        // Turning off raycast blocking lets pointer events reach the targets beneath the dragged
        // cell.
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        VSUnitEditorUIEvent.BeginDrag(_partData);

        inDragging = true;
        // The parent is saved before reparenting so that Drop or OnEndDrag can put the cell back.
        _orignParent = transform.parent;
        transform.SetParent(_uiRoot);
        // Being the last sibling makes the cell draw above the rest of the UI root.
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Refuses the drag in the same cases as OnBeginDrag.
        if(_partData == null || _partData.sub == PartSub.MainFrame)
        {
            eventData.dragging = false;
            return;
        }

        if(!inDragging)
            return;

        RectTransform rectTransform = GetComponent<RectTransform>();

        Vector3 p;
        // Converts the pointer's screen point into a world point on the cell's plane using the
        // press camera, and then moves the cell there.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out p);
        rectTransform.position = p;

        transform.SetAsLastSibling();

        _ClampToWindow();
    }

    /// <summary>
    /// 窗口大小限定
    /// </summary>
    void _ClampToWindow()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();

        Vector3 pos = rectTransform.localPosition;

        // These bounds keep the cell's rect inside the root's rect, since the cell is parented to
        // the root while dragged. With the root spanning -400 to 400 and the cell spanning -50 to
        // 50 on x, x is clamped to -350 to 350.
        Vector3 minPosition = _uiRoot.GetComponent<RectTransform>().rect.min - rectTransform.rect.min;
        Vector3 maxPosition = _uiRoot.GetComponent<RectTransform>().rect.max - rectTransform.rect.max;

        pos.x = Mathf.Clamp(rectTransform.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(rectTransform.localPosition.y, minPosition.y, maxPosition.y);

        rectTransform.localPosition = pos;
    }

    private PartData _partData;

    private Transform _uiRoot;
    private Transform _orignParent;
    private IPartSlot _srcSlot;

    private Action<PartGridDragButton> _onClick;
}
