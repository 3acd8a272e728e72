/*
 * Fills this list with pooled slot frames for the current unit's slots on every slot layer change,
 * after first freeing the old frames back to the pool. A list set to Inside is filled for every
 * layer except Overall, and each frame is placed over its slot's on-screen position. A list with
 * any other showPosition is filled only in Overall, for slots with the same showPosition, and the
 * frames are not positioned here. Each frame is bound to its slot through
 * VSUnitEditorUnitSlot.Set.
 */
using UnityEngine;
using DataLife;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class VSUnitEditorUnitPartList : MonoBehaviour
{
	public GameObject prefabPartSlotFrame;

	public SlotShowPosition showPosition;

	public int maxSlotFrameCount = 5;

	private SlotLayer curSlotLayer;
	private int curUnitId = -1;

	void Awake()
	{
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;

		// Removes children left from editing at once, so _Set only meets pooled frames that carry
		// VSUnitEditorUnitSlot.
		for(int i = transform.childCount-1; i>=0; i--)
		{
			DestroyImmediate(transform.GetChild(i).gameObject);
		}
	}

	void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		curSlotLayer = slotLayer;
		curUnitId = unitId;

		_Set();
	}

	private void _Set()
	{
		// Walks from the last child so indices stay valid if freeing detaches a child; each frame
		// is released from its slot before going back to the pool.
		for(int i = transform.childCount-1; i>=0; i--)
		{
			transform.GetChild(i).GetComponent<VSUnitEditorUnitSlot>().Free();
			CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
		}

		if(showPosition == SlotShowPosition.Inside)
		{
			if(curSlotLayer != SlotLayer.Overall)
			{
				_FillSlotFrameInside();
			}
		}
		else
		{
			if(curSlotLayer == SlotLayer.Overall)
			{
				_FillSlotFrameHull();
			}
		}
	}

	private void _FillSlotFrameInside()
	{
		CustomUnit unit = CustomUnitModelList.Get(curUnitId);
		Slot[] slots = unit.rootPart.GetComponentsInChildren<Slot>();

		for(int i=0; i<slots.Length; i++)
		{
			if(slots[i].ShowInLayer(curSlotLayer))
			{
				GameObject go = CibaGameObjectPool.Get(prefabPartSlotFrame);
				go.name = prefabPartSlotFrame.name;

				go.transform.SetParent(transform);
				go.transform.localScale = Vector3.one;

				// Slot world position goes to screen space through the tk2d camera, then to a
				// world point in this RectTransform's plane with a null camera, with z forced to
				// 0.
				Camera gameCamera = tk2dCamera.Instance.GetComponent<Camera>();
				Vector3 pos = gameCamera.WorldToScreenPoint(slots[i].transform.position);

				Vector3 posui;
				RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, (Vector2)pos, null, out posui);
				posui.z = 0;

				go.transform.position = posui;

				go.GetComponent<VSUnitEditorUnitSlot>().Set(slots[i], showPosition);
			}
		}

		// The Defence layer also gets a frame for the unit's root slot, centred on the root part's
		// "Center" child or, if that is missing, on the unit itself.
		if(curSlotLayer == SlotLayer.Defence)
		{
			GameObject go = CibaGameObjectPool.Get(prefabPartSlotFrame);
			go.name = prefabPartSlotFrame.name;

			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;

			Camera gameCamera = tk2dCamera.Instance.GetComponent<Camera>();
			Transform trans = unit.rootPart.transform.Find("Center");
			if(trans == null)
			{
				trans = unit.transform;
			}
			Vector3 pos = gameCamera.WorldToScreenPoint(trans.position);

			Vector3 posui;
			RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, (Vector2)pos, null, out posui);
			posui.z = 0;

			go.transform.position = posui;

			go.GetComponent<VSUnitEditorUnitSlot>().Set(unit.rootSlot, showPosition);
		}
	}

	private void _FillSlotFrameHull()
	{
		CustomUnit unit = CustomUnitModelList.Get(curUnitId);
		Slot[] slots = unit.rootPart.GetComponentsInChildren<Slot>();

		for(int i=0; i<slots.Length; i++)
		{
			// Only slots whose showPosition matches this list's are shown.
			if(slots[i].ShowInLayer(curSlotLayer) && slots[i].showPosition == showPosition)
			{
				GameObject go = CibaGameObjectPool.Get(prefabPartSlotFrame);
				go.name = prefabPartSlotFrame.name;

				go.transform.SetParent(transform);
				go.transform.localScale = Vector3.one;

				go.GetComponent<VSUnitEditorUnitSlot>().Set(slots[i], showPosition);
			}
		}
	}
}
