/*
 * Paged grid of warehouse parts for the current slot layer. A slot layer change stores the layer
 * and, unless it is None, fetches the matching parts through PartViewFilter, shows the grid and
 * updates the capacity text. Update compares the warehouse's refreshFrame with the frame of the
 * last reload and reloads when the warehouse is newer, so a change made anywhere is picked up on
 * the next frame. Each cell gets this view through OnGridFrameInit and shows the part at its
 * index, or hides its button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DataLife;
using UnityEngine.UI;
using DG.Tweening;

public class VSUnitEditorPartWarehouseView : CibaPageGridView
{
	public Text textCapacity;

	private List<PartData> _parts = new List<PartData>();
	private SlotLayer _slotLayer = SlotLayer.None;
	/// <summary>
	/// Frame of the last Reload. While the layer is None, Reload returns without setting it, so the
	/// Update check keeps firing each frame.
	/// </summary>
	private int _refreshFrame = -1;
		
	protected override void Awake()
	{
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
		base.Awake();
	}

	public void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		_slotLayer = slotLayer;
		if(slotLayer != SlotLayer.None)
		{
			PartViewFilter filter = new PartViewFilter(_slotLayer, true);
			_parts = filter.GetParts();

			ShowView(_parts.Count);
			_UpdateState();
		}
	}

	void Update()
	{
		if(_refreshFrame < VSWorldData.partWarehouse.refreshFrame)
		{
			Reload();
		}
	}

	private void _UpdateState()
	{
		int count = VSWorldData.partWarehouse.count;
		int capacity = VSWorldData.partWarehouse.capacity;
		// Over capacity, the count is drawn in red rich text; 52 parts in a 50 warehouse shows a
		// red 52 then /50.
		if(count  <= capacity)
		{
			textCapacity.GetComponent<CibaTextLocalize>().Refresh(count + "/" + capacity);
		}
		else
		{
			textCapacity.GetComponent<CibaTextLocalize>().Refresh("<color=#FF0000FF>"+count+"</color>/"+capacity);
		}
	}

	public void Reload()
	{
		if(_slotLayer == SlotLayer.None)
			return;
		
		PartViewFilter filter = new PartViewFilter(_slotLayer, true);
		_parts = filter.GetParts();

		// Recording the frame stops Update from reloading again for the same warehouse change.
		_refreshFrame = Time.frameCount;
		ReloadView(_parts.Count);
		_UpdateState();
	}

	public void Refresh()
	{
		if(_slotLayer == SlotLayer.None)
			return;

		ForEach((index, i)=>{
			i.GetComponent<VSUnitEditorPartWarehouseSlot>().Refresh();
		});

		_UpdateState();
	}

	protected override void OnItemShow(int index, GameObject item)
	{
		// The grid can have more cells than parts; cells past the end hide their button.
		if(index < _parts.Count)
		{
			item.GetComponent<VSUnitEditorPartWarehouseSlot>().partGridButton.Show(_parts[index]);
		}
		else
		{
			item.GetComponent<VSUnitEditorPartWarehouseSlot>().partGridButton.Hide();
		}
	}

	protected override void OnGridFrameInit(GameObject item)
	{
		item.GetComponent<VSUnitEditorPartWarehouseSlot>().Init(this);
	}

	protected override void OnGridFrameEnable(GameObject item)
	{		
	}

	protected override void OnGridFrameDisable(GameObject item)
	{
		item.GetComponent<VSUnitEditorPartWarehouseSlot>().partGridButton.Hide();
	}
}
