/*
 * Paged grid listing the fleet items of the current category that are not in use. It subscribes to
 * the shared category event in Awake. On a category change, or on Reload, it rebuilds _sources
 * from the static source lists and hands the count to the grid. The grid then calls OnItemShow for
 * each cell, which shows the source at that index or hides the cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class VS2FleetItemListView : CibaPageGridView
{
    protected List<VS2GenericSource> _sources = new List<VS2GenericSource>();
    protected GenericType _itemType = GenericType.Base;

    protected void Awake()
    {
        // The virtual method is subscribed, so a subclass override is what receives category
        // changes.
        VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
        base.Awake();
    }

    public virtual void OnItemTypeChange(GenericType type)
    {
        _itemType = type;
        _FillSource();
        ShowView(_sources.Count);
    }

    void _FillSource()
    {
        // Cleared first so every rebuild starts empty. Any category other than base skills,
        // turrets and custom units, such as Base or Unit, leaves the list empty.
        _sources.Clear();
        if (_itemType == GenericType.BaseSkill)
        {
            for (int i = 0; i < VS2GenericSourceList.baseSkills.Count; i++)
            {
                var source = VS2GenericSourceList.baseSkills[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
            // Items in the fleet come first (key 0 before 1), then items are ordered by the
            // skillSort rank of their names. For example, an out-of-fleet skill ranked 1 comes
            // after an in-fleet skill ranked 5.
            _sources.Sort((VS2GenericSource a, VS2GenericSource b) => {
                var indexA = a.isInFleet ? 0 : 1;
                var indexB = b.isInFleet ? 0 : 1;
                if (indexA == indexB)
                    return VSConst.skillSort[a.name].CompareTo(VSConst.skillSort[b.name]);
                return indexA.CompareTo(indexB);
            });
        }
        else if (_itemType == GenericType.Turret)
        {
            for (int i = 0; i < VS2GenericSourceList.turrets.Count; i++)
            {
                var source = VS2GenericSourceList.turrets[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
            _sources.Sort((VS2GenericSource a, VS2GenericSource b) => {
                var indexA = a.isInFleet ? 0 : 1;
                var indexB = b.isInFleet ? 0 : 1;
                if (indexA == indexB)
                    return VSConst.turretSort[a.name].CompareTo(VSConst.turretSort[b.name]);
                return indexA.CompareTo(indexB);
            });
        }
        else if (_itemType == GenericType.CustomUnit)
        {
            // Custom units keep the order of the static list and are not sorted.
            for (int i = 0; i < VS2GenericSourceList.customUnits.Count; i++)
            {
                var source = VS2GenericSourceList.customUnits[i];
                if (source.isUse)
                    continue;
                _sources.Add(source);
            }
        }
    }

    public virtual void Reload()
    {
        _FillSource();
        ReloadView(_sources.Count);
    }

    public void OnRebuild()
    {
        Reload();
    }

    public virtual void Refresh()
    {
        base.ForEach((int index, GameObject i) =>
        {
            i.GetComponent<VS2FleetItemListSlot>().Refresh();
        });
    }

    protected override void OnItemShow(int index, GameObject item)
    {
        // A cell whose index is at or past the source count is hidden. With 3 sources and 8 cells,
        // for example, 3 buttons show.
        if (index < _sources.Count)
        {
            item.GetComponent<VS2FleetItemListSlot>().ShowItem(_sources[index]);
        }
        else
        {
            item.GetComponent<VS2FleetItemListSlot>().HideItem();
        }
    }

    protected override void OnGridFrameInit(GameObject item)
    {
        item.GetComponent<VS2FleetItemListSlot>().Init(this);
    }

    protected override void OnGridFrameEnable(GameObject item)
    {
    }

    /// <summary>
    /// A disabled frame hides its button so that a reused frame does not show an old item.
    /// </summary>
    protected override void OnGridFrameDisable(GameObject item)
    {
        item.GetComponent<VS2FleetItemListSlot>().HideItem();
    }
}
