/*
 * Makes the warehouse area a drop target for parts dragged off a unit. When any part drag begins,
 * it shows a tips panel and fades the highlight from its original alpha to 0.1 and back in an
 * endless yoyo; when the drag ends, it kills that tween and hides both. On a drop, an installed
 * part is unplugged, destroyed and marked as uninstalled, then its unit is recalculated and saved
 * and the warehouse view reloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class VSUnitEditorPartWarehouseDrop : MonoBehaviour,IDropHandler
{
	public VSUnitEditorPartWarehouseView view;

	public Image imageDropHighlight;
	public GameObject panelDropTips;

	private float _oldAlpha;

	void Awake()
	{
		VSUnitEditorUIEvent.onPartBeginDrag += OnBeginDrag;
		VSUnitEditorUIEvent.onPartEndDrag += OnEndDrag;

		imageDropHighlight.enabled = false;
		// The original alpha is kept so that each drag restarts the pulse from it instead of from
		// wherever the last tween was killed.
		_oldAlpha = imageDropHighlight.color.a;

		panelDropTips.SetActive(false);
	}

	public void OnBeginDrag(int unit, PartData partData)
	{
		panelDropTips.SetActive(true);
		imageDropHighlight.enabled = true;
		imageDropHighlight.color =  imageDropHighlight.color.Alpha(_oldAlpha);
		imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
	}

	public void OnEndDrag(int unit, PartData partData)
	{
		panelDropTips.SetActive(false);
		imageDropHighlight.DOKill();
		imageDropHighlight.enabled = false;
	}

	public void OnDrop(PointerEventData eventData)
	{
		PartGridDragButton dragButton = eventData.pointerDrag.GetComponent<PartGridDragButton>();
		if(dragButton == null)
		{
			return;
		}

		if(!dragButton.inDragging)
		{
			return;
		}

		// Drop runs before installOn is checked, so a part already in the warehouse still finishes
		// its drag, then only plays the cancel sound.
		dragButton.Drop();

		PartData partData = dragButton.srcSlot.Get();
		Part part;
		Unit unit;
		if(partData.installOn>0)
		{
			part =	CustomUnitModelList.GetPart(partData);
			unit = part.unit;

			part.PlugOut();
			Destroy(part.gameObject);

			// installOn of 0 marks the part as not installed; the warehouse is told through
			// InstallChanged.
			partData.installOn = 0;
			VSWorldData.partWarehouse.InstallChanged();
		}
		else
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UICancel);
			return;
		}
		unit.Recalc();
		(unit as CustomUnit).Save();

		VSUnitEditorUIEvent.UnitRecalc();
		dragButton.srcSlot.Take();
		view.Reload();

		VSAudioPlayer.PlayOneShot(VSAudio.UIPartInstall);
	}

}
