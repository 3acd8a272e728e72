/*
 * Paged grid of warehouse parts under a PartViewFilter. Show stores the filter, click callback and
 * selected part, and sets up the type buttons. ChangeFilter, Reload and Refresh rebuild or redraw
 * the grid and restyle those buttons. Without a filter the grid has at least as many cells as the
 * warehouse capacity, and cells past the part list hide their part grid. Update reloads whenever
 * the warehouse reports a refresh frame newer than the last reload.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PartWarehouseView : CibaPageGridView
{
    public Text textCapacity;

    public Transform panelTypeFilter;

    PartViewFilter _filter;

    List<PartData> _parts = new List<PartData>();

    Part _currentSelectPart;

    System.Action<PartGridButton> _onClick;

    PartWarehousePartTypeFilterButton[] typeFilterButtons;

    /// <summary>
    /// Frame of the last Reload. Starting at -1, any warehouse refresh frame of 0 or more triggers
    /// the first reload in Update.
    /// </summary>
    int _refreshFrame = -1;

    public PartViewFilter filter
    {
        get
        {
            return _filter;
        }
    }

    protected new void Awake()
    {
        base.Awake();

        // Buttons are collected once. Their UpdateState reads `filter`, so Show must run before
        // any restyling.
        typeFilterButtons = panelTypeFilter.GetComponentsInChildren<PartWarehousePartTypeFilterButton>();

    }

    void Update()
    {
        if (_refreshFrame < VSWorldData.partWarehouse.refreshFrame)
            Reload();
    }

    void _UpdateState()
    {
        var count = VSWorldData.partWarehouse.count;
        var capacity = VSWorldData.partWarehouse.capacity;
        // Over capacity, the count is wrapped in a red rich-text tag, for example 12 of 10.
        if (count <= capacity)
            textCapacity.GetComponent<CibaTextLocalize>().Refresh( count + "/" + capacity);
        else
            textCapacity.GetComponent<CibaTextLocalize>().Refresh("<color=#FF0000FF>" + count + "</color>/"+capacity);
    }

    public void Reload()
    {
        // Records the current frame, so Update skips reloading until the warehouse reports a later
        // frame.
        _refreshFrame = Time.frameCount;

        _parts = _filter.GetParts();

        if (_filter.noFilter)
            ShowView(Mathf.Max(_parts.Count, VSWorldData.partWarehouse.capacity));
        else
            ReloadView(_parts.Count);

        Array.ForEach(typeFilterButtons, b =>
        {
            b.UpdateState();
        });

        _UpdateState();
    }

    public void ChangeFilter(PartFragmentType type)
    {
        // Clears the sub-type so only the fragment type chooses parts. The filter buttons pass
        // `_Error` as the type to clear it.
        _filter.partEnable = PartSub._Error;
        _filter.partFType = type;

        _parts = _filter.GetParts();

        if (_filter.noFilter)
            ShowView(Mathf.Max(_parts.Count, VSWorldData.partWarehouse.capacity));
        else
            ShowView(_parts.Count);

        Array.ForEach(typeFilterButtons, b =>
        {
            b.UpdateState();
        });

        _UpdateState();
    }

    /// <summary>
    /// Redraws the existing cells without fetching parts again.
    /// </summary>
    public void Refresh()
    {
        ForEach((index, i) =>
        {
            i.GetComponent<PartWarehouseGridFrame>().Refresh();
        });

        Array.ForEach(typeFilterButtons, b =>
        {
            b.UpdateState();
        });

        _UpdateState();
    }

    public void Show(PartViewFilter filter, bool enableFilterChange,System.Action<PartGridButton> onClick, Part currentSelect = null)
    {

        _parts = filter.GetParts();

        _onClick = onClick;

        _filter = filter;

        _currentSelectPart = currentSelect;

        if (_filter.noFilter)
            ShowView(Mathf.Max(_parts.Count, VSWorldData.partWarehouse.capacity));
        else
            ShowView(_parts.Count);

        Array.ForEach(typeFilterButtons, b =>
        {
            b.Init(this,enableFilterChange);
        });

        _UpdateState();
    }

    protected override void OnItemShow(int index, GameObject item)
    {
        if (index < _parts.Count)
        {
            item.GetComponent<PartWarehouseGridFrame>().ShowPartGrid().ShowWithState(
                _parts[index],
                _currentSelectPart == null ? false :
                _currentSelectPart.id == _parts[index].id,
                _onClick);
        }
        else
        {
            item.GetComponent<PartWarehouseGridFrame>().HidePartGrid();
        }
    }

    /// <summary>
    /// The base grid's enable and disable calls are passed on to the frame's flag.
    /// </summary>
    protected override void OnGridFrameEnable(GameObject item)
    {
        item.GetComponent<PartWarehouseGridFrame>().frameEnable = true;
    }

    protected override void OnGridFrameDisable(GameObject item)
    {
        item.GetComponent<PartWarehouseGridFrame>().frameEnable = false;
    }

    //===========================以下方法给编辑器使用
    public void OnClickUnitEditor()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
        // The flag is set before the editor scene is loaded.
        VSSetting.missionPrepareViewOnly = true;
        VSLoadingPanel.Load("VSUnitEditor");
    }
}
