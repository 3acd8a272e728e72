/*
 * Holds one item of its GenericType in the fleet editor, with slotId telling unit and custom-unit
 * slots apart. Awake creates the slot's drag button, and Start fills it from VS2GenericSourceList.
 * While a drag announced through VS2FleetUIEvent is under way, slots of the dragged type pulse a
 * highlight and the rest dim. A drop moves or swaps items with the dragged button's own slot
 * through Put and Take, which write the choice into fleetInUse and save it. A click selects this
 * slot's type.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VS2FleetInUseSlot : MonoBehaviour, IVS2FleetItemSlot, IDropHandler, IPointerClickHandler
{
    public GenericType type;
    public int slotId;
    public GameObject prefabItemDragButton;

    [HideInInspector]
    public VS2FleetItemDragButton itemButton;

    public Image imageType;
    public Image imageDropHighlight;

    float _oldHighlightAlpha;

    void Awake()
    {
        // The button becomes this slot's child at its origin, and Init hands it this slot, which
        // OnDrop later reaches through itemSlot.
        GameObject button = Instantiate(prefabItemDragButton);
        button.transform.SetParent(transform);
        button.transform.localScale = Vector3.one;
        button.transform.localPosition = Vector3.zero;

        itemButton = button.GetComponent<VS2FleetItemDragButton>();
        itemButton.Init(this);

        imageDropHighlight.enabled = false;

        // Kept so each drag can restart the fade from the designed alpha, which the previous
        // looping DOFade left changed.
        _oldHighlightAlpha = imageDropHighlight.color.a;
    }

    void Start()
    {
        imageType.sprite = Resources.Load<Sprite>("GUI/TypeIcon/" + type.ToString());

        // Unit and custom-unit slots look up their item by slotId; types without a case leave the
        // button as instantiated.
        switch (type)
        {
            case GenericType.Base:
                itemButton.Show(VS2GenericSourceList.GetBase());
                break;
            case GenericType.BaseSkill:
                itemButton.Show(VS2GenericSourceList.GetSkillInUse());
                break;
            case GenericType.Turret:
                itemButton.Show(VS2GenericSourceList.GetTurretInUse());
                break;
            case GenericType.Unit:
                itemButton.Show(VS2GenericSourceList.GetUnitInUse(slotId));
                break;
            case GenericType.CustomUnit:
                itemButton.Show(VS2GenericSourceList.GetCustomInUse(slotId));
                break;
        }
    }

    public void OnBeginDrag(VS2GenericSource source)
    {
        // Only slots of the dragged type, other than the one showing the dragged source, light up.
        // The fade loops endlessly in yoyo and ignores time scale until OnEndDrag kills it.
        if (source.type == this.type && source != itemButton.source)
        {
            imageDropHighlight.enabled = true;
            (transform as RectTransform).DOScale(1.15f, 0.25f);

            imageDropHighlight.color = imageDropHighlight.color.Alpha(_oldHighlightAlpha);
            imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);

            GetComponent<CanvasGroup>().alpha = 1f;

            // An empty target hides its placeholder during the drag.
            if (itemButton.isEmpty)
                itemButton.GetComponent<CanvasGroup>().alpha = 0f;
        }
        else
        {
            imageDropHighlight.enabled = false;
            GetComponent<CanvasGroup>().alpha = 0.5f;
        }
    }

    /// <summary>
    /// Every slot resets on any drag end, whichever slot was highlighted.
    /// </summary>
    public void OnEndDrag(VS2GenericSource source)
    {
        itemButton.GetComponent<CanvasGroup>().alpha = 1f;

        (transform as RectTransform).DOScale(1f, 0.25f);

        imageDropHighlight.DOKill();
        imageDropHighlight.enabled = false;
        GetComponent<CanvasGroup>().alpha = 1f;
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so disabled slots neither highlight nor dim.
        VS2FleetUIEvent.onBeginDrag += OnBeginDrag;
        VS2FleetUIEvent.onEndDrag += OnEndDrag;
    }

    void OnDisable()
    {
        VS2FleetUIEvent.onBeginDrag -= OnBeginDrag;
        VS2FleetUIEvent.onEndDrag -= OnEndDrag;
    }

    public void Refresh()
    {
        itemButton.Refresh();
    }

    //
    // IDropHandler
    //
    public void OnDrop(PointerEventData eventData)
    {
        // From Slot
        VS2FleetItemDragButton transferItem = eventData.pointerDrag.GetComponent<VS2FleetItemDragButton>();

        // Input
        if (transferItem == null)
            return;

        // not in dragging
        if (!transferItem.inDragging)
            return;

        // to Self
        if (transferItem == itemButton)
            return;

        // Item Type Mismatch
        if (transferItem.source.type != type)
            return;

        // Drop
        transferItem.Drop();

        // By here the dragged button has returned to its own slot through Drop, and that slot
        // still holds the dragged item.
        var newItem = transferItem.itemSlot.Get();
        // An empty target takes the item and the source slot is emptied; otherwise the two swap.
        // Dragging unit A from slot 1 onto slot 2 holding B leaves A in slot 2 and B in slot 1,
        // each saved.
        if (itemButton.source.isEmpty)
        {
            Put(newItem);
            transferItem.itemSlot.Take();
        }
        else
        {
            var oldItem = itemButton.source;

            Put(newItem);
            transferItem.itemSlot.Put(oldItem);
        }

        // Sound
        VSAudioPlayer.PlayOneShot(VSAudio.UIUnitUse);
    }

    //
    // IPointerClickHandler
    //
    public void OnPointerClick(PointerEventData eventData)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        // Clicking selects this slot's item type in the fleet UI.
        VS2FleetUIEvent.ChangeItemType(type);
    }

    //
    // IVS2FleetItemSlot
    //
    public void Take()
    {
        itemButton.ShowEmpty();

        // Base has no case, so taking from the base slot only empties the button; a custom unit is
        // cleared with id 0 rather than an empty name.
        switch (type)
        {
            case GenericType.BaseSkill:
                VS2FleetMain.instance.playerData.fleetInUse.SetSkillInUse(string.Empty);
                break;
            case GenericType.Turret:
                VS2FleetMain.instance.playerData.fleetInUse.SetTurretInUse(string.Empty);
                break;
            case GenericType.Unit:
                VS2FleetMain.instance.playerData.fleetInUse.SetUnitInUse(string.Empty, slotId);
                break;
            case GenericType.CustomUnit:
                VS2FleetMain.instance.playerData.fleetInUse.SetCustomUnitInUse(0, slotId);
                break;
        }

        VS2FleetMain.instance.playerData.fleetInUse.Save();
    }

    public void Put(VS2GenericSource source)
    {
        itemButton.Show(source);

        // Custom units are stored by id and the other types by name; Base again stores nothing.
        switch (type)
        {
            case GenericType.BaseSkill:
                VS2FleetMain.instance.playerData.fleetInUse.SetSkillInUse(source.name);
                break;
            case GenericType.Turret:
                VS2FleetMain.instance.playerData.fleetInUse.SetTurretInUse(source.name);
                break;
            case GenericType.Unit:
                VS2FleetMain.instance.playerData.fleetInUse.SetUnitInUse(source.name, slotId);
                break;
            case GenericType.CustomUnit:
                VS2FleetMain.instance.playerData.fleetInUse.SetCustomUnitInUse(source.id, slotId);
                break;
        }

        VS2FleetMain.instance.playerData.fleetInUse.Save();
    }

    public VS2GenericSource Get()
    {
        return itemButton.source;
    }
}
