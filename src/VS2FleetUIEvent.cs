/*
 * Static hub through which the fleet screen's components talk. It stores the current category, the
 * unit filter and the dragged source. Each change method updates the stored value before invoking
 * its event, so handlers read the new value. A drag is in progress while sourceDragging is
 * non-null. EndDrag raises its event before clearing that field, so end-drag handlers still see
 * the drag in progress.
 */
using UnityEngine;

public class VS2FleetUIEvent
{
    public static GenericType curItemType = GenericType.Base;
    public static FleetUnitFilter curUnitFilter = FleetUnitFilter.None;

    public static System.Action<GenericType> onItemTypeChange;
    public static System.Action<FleetUnitFilter> onUnitFilterChange;
    public static System.Action<VS2GenericSource> onBeginDrag;
    public static System.Action<VS2GenericSource> onEndDrag;
    /// <summary>
    /// An item's level or state changed; the info popup that shows it draws it again.
    /// </summary>
    public static System.Action<VS2GenericSource> onItemChange;
    public static VS2GenericSource sourceDragging;

    public static void Init()
    {

        // onItemChange and the stored category, filter and dragged source are left as they were,
        // so the last category and filter carry over to the next visit.
        VS2FleetUIEvent.onEndDrag = null;
        VS2FleetUIEvent.onBeginDrag = null;        
        VS2FleetUIEvent.onUnitFilterChange = null;
        VS2FleetUIEvent.onItemTypeChange = null;
    }

    public static bool inDragging
    {
        get
        {
            return sourceDragging != null;
        }
    }

    public static void ChangeItemType(GenericType type)
    {
        curItemType = type;
        if (onItemTypeChange != null)
        {
            onItemTypeChange(type);
        }
    }

    public static void ChangeUnitFilter(FleetUnitFilter filter)
    {
        curUnitFilter = filter;
        if (onUnitFilterChange != null)
        {
            onUnitFilterChange(filter);
        }
    }

    public static void BeginDrag(VS2GenericSource source)
    {
        sourceDragging = source;
        if(onBeginDrag != null)
        {
            onBeginDrag(source);
        }
    }

    public static void EndDrag(VS2GenericSource source)
    {
        if (onEndDrag != null)
        {
            onEndDrag(source);
        }
        sourceDragging = null;
    }
}
