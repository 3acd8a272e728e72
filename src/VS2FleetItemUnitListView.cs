/*
 * Extends the fleet item list for units by also subscribing to the unit-class filter. Both the
 * category path and the filter path rebuild _sources from the static list chosen by the filter,
 * dropping units in use. Filter None uses all units, SkillPoint keeps only skill-point units from
 * all units, and Light, Middle and Heavy use their own lists. The result is sorted with units in
 * the fleet first, then by unitSort rank. Reload uses the stored filter, so reloading keeps the
 * current filter.
 */
using UnityEngine;

/// <summary>
/// Unit list shown only for the Unit category, narrowed by the unit-class filter.
/// </summary>
public class VS2FleetItemUnitListView : VS2FleetItemListView
{
    protected void Awake()
    {
        // The base Awake subscribes OnItemTypeChange, this class's override.
        VS2FleetUIEvent.onUnitFilterChange += OnUnitFilterChange;
        base.Awake();
    }

    void OnUnitFilterChange(FleetUnitFilter filter)
    {
        // Filter changes made while another category is shown are kept in curUnitFilter and
        // applied when Unit is chosen again.
        if (VS2FleetUIEvent.curItemType == GenericType.Unit)
        {
            // This calls the one-argument _FillSource defined in this class, not the base class's
            // parameterless one.
            _FillSource(filter);
            ShowView(_sources.Count);
        }
    }

    public override void OnItemTypeChange(GenericType type)
    {
        _itemType = type;
        // For other categories _itemType is still recorded, but the list is left unchanged.
        if (type != GenericType.Unit) return;
        _FillSource(VS2FleetUIEvent.curUnitFilter);
        ShowView(_sources.Count);
    }

    void _FillSource(FleetUnitFilter filter)
    {
        _sources.Clear();
        // A filter value outside these five leaves the list empty.
        if (filter == FleetUnitFilter.None)
        {
            for (int i = 0; i < VS2GenericSourceList.allUnits.Count; i++)
            {
                var source = VS2GenericSourceList.allUnits[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
        }
        else if (filter == FleetUnitFilter.SkillPoint)
        {
            for (int i = 0; i < VS2GenericSourceList.allUnits.Count; i++)
            {
                var source = VS2GenericSourceList.allUnits[i];
                if (source.isUse || !source.isSkillPointUnit)
                    continue;
                _sources.Add(source);
            }
        }
        else if (filter == FleetUnitFilter.Light)
        {
            for (int i = 0; i < VS2GenericSourceList.lightUnits.Count; i++)
            {
                var source = VS2GenericSourceList.lightUnits[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
        }
        else if (filter == FleetUnitFilter.Middle)
        {
            for (int i = 0; i < VS2GenericSourceList.middleUnits.Count; i++)
            {
                var source = VS2GenericSourceList.middleUnits[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
        }
        else if (filter == FleetUnitFilter.Heavy)
        {
            for (int i = 0; i < VS2GenericSourceList.heavyUnits.Count; i++)
            {
                var source = VS2GenericSourceList.heavyUnits[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
        }

        // For example, an in-fleet unit ranked 9 sorts before an out-of-fleet unit ranked 1. Two
        // in-fleet units follow their unitSort ranks.
        _sources.Sort((VS2GenericSource a, VS2GenericSource b) => {
            var indexA = a.isInFleet ? 0 : 1;
            var indexB = b.isInFleet ? 0 : 1;
            if (indexA == indexB)
                return VSConst.unitSort[a.name].CompareTo(VSConst.unitSort[b.name]);
            return indexA.CompareTo(indexB);
        });
    }

    public override void Reload()
    {
        _FillSource(VS2FleetUIEvent.curUnitFilter);
        ReloadView(_sources.Count);
    }
}
