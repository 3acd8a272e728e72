/*
 * Drop target on the fleet item list that lights up while any fleet item is dragged and takes back
 * dragged items that are in use. Awake subscribes to the shared drag events. During a drag the
 * highlight fades in a looping yoyo between its original alpha and 0.1, until the drag ends and
 * the tween is killed. On drop it ends the button's drag; if the slot's source is in use, it calls
 * Take on the slot and reloads the list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class VS2FleetItemListDrop : MonoBehaviour, IDropHandler
{
    public VS2FleetItemListView view;
    public Image imageDropHighlight;
    public GameObject panelDropTips;
    float _oldAlpha;

    void Awake()
    {
        VS2FleetUIEvent.onBeginDrag += OnBeginDrag;
        VS2FleetUIEvent.onEndDrag += OnEndDrag;
        imageDropHighlight.enabled = false;
        // Kept so that each new drag restarts the fade from the editor-set alpha, not from
        // wherever the killed tween stopped.
        _oldAlpha = imageDropHighlight.color.a;
        panelDropTips.SetActive(false);
    }

    public void OnBeginDrag(VS2GenericSource source)
    {
        panelDropTips.SetActive(true);
        imageDropHighlight.enabled = true;
        imageDropHighlight.color = imageDropHighlight.color.Alpha(_oldAlpha);
        // SetUpdate(true) runs the tween on unscaled time, so it still animates when
        // Time.timeScale is 0.
        imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
    }

    public void OnEndDrag(VS2GenericSource source)
    {
        panelDropTips.SetActive(false);
        imageDropHighlight.DOKill();
        imageDropHighlight.enabled = false;
    }

    public void OnDrop(PointerEventData eventData)
    {
        var ib = eventData.pointerDrag.GetComponent<VS2FleetItemDragButton>();
        if (ib == null) return;
        // Drops from a button that is not currently dragging are ignored.
        if (!ib.inDragging) return;

        ib.Drop();
        var s = ib.itemSlot.Get();
        if (s.isUse)
        {
            ib.itemSlot.Take();
            view.Reload();
            VSAudioPlayer.PlayOneShot(VSAudio.UIUnitUse);
        }
    }
}
