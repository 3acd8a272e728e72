/*
 * Static hub for the unit editor. It stores the chosen unit, slot layer, slot and the part being
 * dragged, and it broadcasts each change with the current unit id. Selection cascades downward.
 * Changing the unit resets the layer to None and the slot to null, then raises the unit, layer and
 * slot events in that order. Changing the layer clears the slot and raises the layer and slot
 * events, so slot views are told the slot was cleared. A drag is in progress while
 * partDataDragging is non-null, and EndDrag notifies before clearing it.
 */
using UnityEngine;

public class VSUnitEditorUIEvent
{
    public static int curUnitId = 0;
    public static SlotLayer curSlotLayer;
    public static Slot curSlot = null;
    public static PartData partDataDragging = null;

    public static System.Action<int> onUnitChange;
    public static System.Action<int, SlotLayer> onSlotLayerChange;
    public static System.Action<int, Slot> onSlotChange;
    public static System.Action<int> onUnitRecalc;
    public static System.Action<int, PartData> onPartBeginDrag;
    public static System.Action<int, PartData> onPartEndDrag;

    public static void Init()
    {
        // Only the events are cleared; the stored unit, layer, slot and dragged part keep their
        // values.
        VSUnitEditorUIEvent.onUnitChange = null;
        VSUnitEditorUIEvent.onSlotLayerChange = null;
        VSUnitEditorUIEvent.onSlotChange = null;
        VSUnitEditorUIEvent.onPartEndDrag = null;
        VSUnitEditorUIEvent.onPartBeginDrag = null;
        VSUnitEditorUIEvent.onUnitRecalc = null;
    }

    /// <summary>
    /// The event carries the current unit id, so handlers recompute the unit that is selected.
    /// </summary>
    public static void UnitRecalc()
    {
        if (onUnitRecalc != null)
        {
            onUnitRecalc(curUnitId);
        }
    }

    public static bool inDragging
    { 
        get 
        {
            return partDataDragging != null;
        }
    }

    public static void BeginDrag(PartData partData)
    {
        partDataDragging = partData;
        if (onPartBeginDrag != null)
        {
            onPartBeginDrag(curUnitId, partData);
        }
    }

    public static void EndDrag(PartData partData)
    {
        if (onPartEndDrag != null)
        {
            onPartEndDrag(curUnitId, partData);
        }
        partDataDragging = null;
    }

    public static void UnitChange(int unitId)
    {
        curUnitId = unitId;
        curSlotLayer = SlotLayer.None;
        curSlot = null;
        if (onUnitChange != null)
        {
            onUnitChange(unitId);
        }
        if (onSlotLayerChange != null)
        {
            onSlotLayerChange(unitId, curSlotLayer);
        }
        if (onSlotChange != null)
        {
            // This is sent with curSlot set to null, so handlers must accept a null slot.
            onSlotChange(unitId, curSlot);
        }
    }

    public static void SlotLayerChange(SlotLayer slotLayer)
    {
        curSlotLayer = slotLayer;
        curSlot = null;
        if (onSlotLayerChange != null)
        {
            onSlotLayerChange(curUnitId, slotLayer);
        }
        if (onSlotChange != null)
        {
            onSlotChange(curUnitId, curSlot);
        }
    }

    public static void SlotChange(Slot slot)
    {
        curSlot = slot;
        if (onSlotChange != null)
        {
            onSlotChange(curUnitId, curSlot);
        }
    }
}
