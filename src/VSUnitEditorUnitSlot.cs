/*
 * Editor widget for one unit slot: it shows the installed part, or the slot's type icon when the
 * slot is empty, and it accepts dropped parts. Awake builds one hidden PartGridDragButton child
 * and the popup button list. Set binds the slot and must run before drag, drop or update handlers
 * read _slot. While enabled, the widget highlights slots matching a dragged part's type and dims
 * the rest. Each frame it mirrors the range toggle with the slot range and a line. Dropping swaps,
 * installs or moves parts, then recalculates and saves the unit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class VSUnitEditorUnitSlot : MonoBehaviour, IDropHandler, IPointerClickHandler, IPartSlot
{
	public GameObject prefabPartGridDragButton;
	public LineRenderer lineRenderer;
	public Image imageType;
	public Image imageDropHighlight;
	/// <summary>
	/// Highlight alpha captured in Awake. It is restored before each fade so the loop always starts
	/// from the same value.
	/// </summary>
	private float _oldHighlightAlpha;

	private Slot _slot;
	private PartGridDragButton _partButton;
	private SlotShowPosition _showPosition;
	private PartInfoOperButtonInfo[] _buttonInfos;
	/// <summary>
	/// Tracks whether the range and line are shown, so _SetLine only acts when the toggle changes.
	/// </summary>
	private bool _showRangeAndLine = false;

	private void Awake()
	{
		GameObject go = GameObject.Instantiate(prefabPartGridDragButton) as GameObject;
		go.name = prefabPartGridDragButton.name;
		go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(false);
		_partButton = go.GetComponent<PartGridDragButton>();
		// The button reports clicks to PartButton_OnClick and receives this component.
		_partButton.Init(PartButton_OnClick, this);

		_buttonInfos = new PartInfoOperButtonInfo[]{
			new PartInfoOperButtonInfoLevel(OperButton_OnClickLevelUp_Post),
		};

		imageDropHighlight.enabled = false;
		_oldHighlightAlpha = imageDropHighlight.color.a;

		lineRenderer.enabled = false;
	}

	public void OnBeginDrag(int unit, PartData partData)
	{
		// Only a slot of the same sub type that is not already showing this very part lights up.
		// Every other slot is dimmed to half alpha.
		if (partData.sub == _slot.slotEnable && partData != _partButton.partData)
		{
			(transform as RectTransform).DOScale(1.15f, 0.25f);
			imageDropHighlight.enabled = true;
			imageType.enabled = true;
			imageDropHighlight.color = CibaColor.Alpha(imageDropHighlight.color, _oldHighlightAlpha);
			// With -1 loops, the yoyo fade repeats until OnEndDrag kills it. SetUpdate(true) lets
			// it run independently of the time scale.
			imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
			GetComponent<CanvasGroup>().alpha = 1f;
		}
		else
		{
			imageType.enabled = false;
			imageDropHighlight.enabled = false;
			GetComponent<CanvasGroup>().alpha = 0.5f;
		}
	}

	public void OnEndDrag(int unit, PartData partData)
	{
		(transform as RectTransform).DOScale(1f, 0.25f);
		// Stops the looping fade without completing it to its end value.
		imageDropHighlight.DOKill(false);
		imageDropHighlight.enabled = false;
		// The type icon goes back to what Set shows: only an empty slot shows it.
		imageType.enabled = _slot.partPlugin == null;
		GetComponent<CanvasGroup>().alpha = 1f;
	}

	private void OnEnable()
	{
		// Handlers are added on enable and removed on disable, so inactive slots ignore drags.
		VSUnitEditorUIEvent.onPartBeginDrag += OnBeginDrag;
		VSUnitEditorUIEvent.onPartEndDrag += OnEndDrag;

		lineRenderer.enabled = false;
	}

	private void OnDisable()
	{
		VSUnitEditorUIEvent.onPartBeginDrag -= OnBeginDrag;
		VSUnitEditorUIEvent.onPartEndDrag -= OnEndDrag;
	}

	public void Refresh()
	{
		_partButton.Refresh();
	}

	public void Set(Slot slot, SlotShowPosition showPosition)
	{
		_slot = slot;

		_showPosition = showPosition;

		if (_slot.partPlugin != null)
		{
			_partButton.gameObject.SetActive(true);
			// Here the part is shown by id, while Put shows it by PartData.
			_partButton.Show(_slot.partPlugin.id);
			imageType.enabled = false;
		}
		else
		{
			_partButton.gameObject.SetActive(false);
			imageType.enabled = true;
			// The icon sprite path is built from the slot's accepted sub type.
			imageType.sprite = Resources.Load<Sprite>("GUI/PartSubIcon/" + slot.slotEnable);
		}
	}

	private void Update()
	{
		_SetLine();
	}

	public void Free()
	{
		// Free clears _slot. Update calls _SetLine, which reads _slot, so Set must be called again
		// before the next frame runs.
		_partButton.gameObject.SetActive(false);

		_showRangeAndLine = false;
		_slot.HideRange(false);
		_HideLine();

		_slot = null;
	}

	void _ShowLine()
	{
		lineRenderer.enabled = true;

		RectTransform rt = (RectTransform)(this.transform);

		// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that order,
		// so [0] and [2] give the min and max corners.
		Vector3[] arrCorner = new Vector3[4];
		rt.GetWorldCorners(arrCorner);

		float left = arrCorner[0].x;
		float right = arrCorner[2].x;
		float bottom = arrCorner[0].y;
		float top = arrCorner[2].y;

		// The line starts at the widget edge facing the unit: the right edge for Left, the left
		// edge for Right, the top for Bottom, and the bottom for both top positions.
		if (_showPosition == SlotShowPosition.Left)
		{
			Vector3 pos = new Vector3(right, (bottom + top) * 0.5f);
			// The UI point goes to screen space with a null camera, as for an overlay canvas. It
			// then goes back into world space through the tk2d camera at its near plane and is
			// flattened to z 0, on the same plane as the slot end.
			Vector3 pos1 = RectTransformUtility.WorldToScreenPoint(null, pos);
			Camera cam = tk2dCamera.Instance.GetComponent<Camera>();
			pos1.z = cam.nearClipPlane;
			Vector3 pos2 = cam.ScreenToWorldPoint(pos1);
			pos2.z = 0f;
			lineRenderer.SetPosition(0, pos2);

			lineRenderer.SetPosition(1, _slot.transform.position);
		}
		else if (_showPosition == SlotShowPosition.Right)
		{
			Vector3 pos = new Vector3(left, (bottom + top) * 0.5f);
			Vector3 pos1 = RectTransformUtility.WorldToScreenPoint(null, pos);
			Camera cam = tk2dCamera.Instance.GetComponent<Camera>();
			pos1.z = cam.nearClipPlane;
			Vector3 pos2 = cam.ScreenToWorldPoint(pos1);
			pos2.z = 0f;
			lineRenderer.SetPosition(0, pos2);

			lineRenderer.SetPosition(1, _slot.transform.position);
		}
		else if (_showPosition == SlotShowPosition.Bottom)
		{
			Vector3 pos = new Vector3((left + right) * 0.5f, top);
			Vector3 pos1 = RectTransformUtility.WorldToScreenPoint(null, pos);
			Camera cam = tk2dCamera.Instance.GetComponent<Camera>();
			pos1.z = cam.nearClipPlane;
			Vector3 pos2 = cam.ScreenToWorldPoint(pos1);
			pos2.z = 0f;
			lineRenderer.SetPosition(0, pos2);

			lineRenderer.SetPosition(1, _slot.transform.position);
		}
		else if (_showPosition == SlotShowPosition.TopLeft || _showPosition == SlotShowPosition.TopRight)
		{
			Vector3 pos = new Vector3((left + right) * 0.5f, bottom);
			Vector3 pos1 = RectTransformUtility.WorldToScreenPoint(null, pos);
			Camera cam = tk2dCamera.Instance.GetComponent<Camera>();
			pos1.z = cam.nearClipPlane;
			Vector3 pos2 = cam.ScreenToWorldPoint(pos1);
			pos2.z = 0f;
			lineRenderer.SetPosition(0, pos2);

			lineRenderer.SetPosition(1, _slot.transform.position);
		}
	}

	void _HideLine()
	{
		lineRenderer.enabled = false;
	}

	void _SetLine()
	{
		// Only slots shown in the weapon layer get a range and line.
		if (!_slot.ShowInLayer(SlotLayer.Weapon))
		{
			return;
		}

		// Acting only when the global toggle changes means ShowRange and the line are set once per
		// switch, not every frame.
		if (VSUnitEditorMain.instance.ui.buttonSlotRangeShow.showRange)
		{
			if (!_showRangeAndLine)
			{
				_showRangeAndLine = true;
				_slot.ShowRange();
				_ShowLine();
			}
		}
		else
		{
			if (_showRangeAndLine)
			{
				_showRangeAndLine = false;
				_slot.HideRange(true);
				_HideLine();
			}
		}
	}

	public void OnDrop(PointerEventData eventData)
	{
		// Each early return leaves everything unchanged: no drag button, this slot's own button,
		// no part data or a wrong sub type, or a button not mid-drag.
		PartGridDragButton partButtonSrc = eventData.pointerDrag.GetComponent<PartGridDragButton>();
		if (partButtonSrc == null)
		{
			return;
		}

		if (partButtonSrc == _partButton)
		{
			return;
		}

		if (partButtonSrc.partData == null || _slot.slotEnable != partButtonSrc.partData.sub)
		{
			return;
		}

		if(!partButtonSrc.inDragging)
		{
			return;
		}

		partButtonSrc.Drop();

		// The dragged part's data is read from the source slot, not from the button.
		PartData srcPartData = partButtonSrc.srcSlot.Get();
		Part srcPart = null;
		Unit unitSrc = null;
		if (_slot.partPlugin != null)
		{
			// installOn holds the custom unit id while a part is installed and 0 otherwise, as set
			// below.
			if (srcPartData.installOn > 0)
			{
				// 交换部件
				Part part1 = CustomUnitModelList.GetPart(srcPartData);

				PartData partData1 = srcPartData;
				Slot slot1 = part1.slotPlug;
				// Both parts are plugged out before either is plugged in, so each target slot is
				// empty when its new part enters.
				part1.PlugOut();

				Part part2 = _slot.partPlugin;
				PartData partData2 = VSWorldData.partWarehouse.Get(part2.id);
				Slot slot2 = _slot;
				part2.PlugOut();

				part1.PlugIn(slot2);
				part2.PlugIn(slot1);

				srcPart = part1;
				unitSrc = srcPart.unit;
				// Each side's UI takes the other part's data.
				Put(partData1);
				partButtonSrc.srcSlot.Put(partData2);
			}
			else
			{
				// A warehouse part gets a fresh display part. The replaced part's object is
				// destroyed and its data is marked uninstalled.
				Part part1 = Part.CreateSinglePartForShow(srcPartData);

				PartData partData1 = srcPartData;
				Part part2 = _slot.partPlugin;
				PartData partData2 = VSWorldData.partWarehouse.Get(part2.id);
				Slot slot2 = _slot;
				part2.PlugOut();

				part1.PlugIn(slot2);

				srcPart = part1;
				unitSrc = srcPart.unit;
				partData1.installOn = (unitSrc as CustomUnit).customUnitId;

				GameObject.Destroy(part2.gameObject);
				partData2.installOn = 0;

				// InstallChanged runs after the installOn values have been updated.
				VSWorldData.partWarehouse.InstallChanged();

				Put(partData1);
				partButtonSrc.srcSlot.Put(partData2);
			}
		}
		else
		{
			// For an empty target, an installed part is moved out of its old slot, while a
			// warehouse part gets a fresh display part.
			if (srcPartData.installOn > 0)
			{
				srcPart = CustomUnitModelList.GetPart(srcPartData);
				srcPart.PlugOut();
			}
			else
			{
				srcPart = Part.CreateSinglePartForShow(srcPartData);
			}

			srcPart.PlugIn(_slot);
			unitSrc = srcPart.unit;
			srcPartData.installOn = (unitSrc as CustomUnit).customUnitId;

			VSWorldData.partWarehouse.InstallChanged();
			// The source slot is emptied because its part now sits here.
			partButtonSrc.srcSlot.Take();
			Put(srcPartData);
		}

		// unitSrc is the unit owning the part now in this slot. It is recalculated and saved, and
		// a recalc event is then raised for the rest of the editor.
		unitSrc.Recalc();
		(unitSrc as CustomUnit).Save();

		VSUnitEditorUIEvent.UnitRecalc();

		VSAudioPlayer.PlayOneShot(VSAudio.UIPartInstall, 1f);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
		VSUnitEditorUIEvent.SlotChange(_slot);
	}

	public void PartButton_OnBeginDrag(PartGridDragButton button)
	{
		VSUnitEditorUIEvent.SlotChange(_slot);
	}

	public void PartButton_OnClick(PartGridDragButton button)
	{
		// The popup anchors half the rect height below the button's position.
		Vector2 panelPos = button.transform.position - new Vector3(0, (button.transform as RectTransform).rect.height / 2);
		var panel = PartInfoPopupWindow.Show(panelPos, true);
		panel.Show(button.partData, _slot, _buttonInfos);

		VSUnitEditorUIEvent.SlotChange(_slot);
	}

	public void OperButton_OnClickLevelUp_Post(PartInfoOperButton button)
	{
		// After a level-up, the slot button and the popup both refresh to show the new values.
		_partButton.Refresh();
		button.panelPartInfo.Refresh(false);
	}

	public void OperButton_OnClickClose(PartInfoOperButton button)
	{
		PartInfoPopupWindow.Hide();
	}

	/// <summary>
	/// Take, Put and Get let another slot's drop handler move part data in and out of this one.
	/// </summary>
	public void Take()
	{
		_partButton.Hide();
	}

	public void Put(PartData partData)
	{
		_partButton.Show(partData);
	}

	public PartData Get()
	{
		return _partButton.partData;
	}
}
