using UnityEngine;

/// <summary>
/// Unit list shown only for the Base category, narrowed by the unit-class filter.
/// </summary>
public class VS2FleetItemUnitListView : VS2FleetItemListView
{
    protected void Awake()
    {
        // Subscribes its own OnItemTypeChange, which hides the base handler of the same name, so
        // the base Awake subscribes this one a second time.
        VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
        VS2FleetUIEvent.onUnitFilterChange += OnUnitFilterChange;
        base.Awake();
    }

    void OnUnitFilterChange(FleetUnitFilter filter)
    {
        // Filter changes made while another category is shown are kept in curUnitFilter and
        // applied when Base is chosen again.
        if (VS2FleetUIEvent.curItemType == GenericType.Base)
        {
            _FillSource(filter);
            ShowView(_sources.Count);
        }
    }

    public void OnItemTypeChange(GenericType type)
    {
        _itemType = type;
        // For other categories the old list is kept untouched.
        if (type != GenericType.Base) return;
        _FillSource(VS2FleetUIEvent.curUnitFilter);
        ShowView(_sources.Count);
    }

    void _FillSource(FleetUnitFilter filter)
    {
        _sources.Clear();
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
                // SkillPoint draws from all units and keeps only skill-point units.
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

        // Units in the fleet sort first, then by VSConst.unitSort, which must contain every unit
        // name.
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
