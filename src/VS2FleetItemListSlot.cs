/*
 * Grid cell of the item list that owns one drag button, created from a prefab in Awake and placed
 * at the cell's origin. The list view calls Init with itself, then calls ShowItem or HideItem as
 * cells are filled. Take and Put only ask the view to reload, because the view rebuilds its list
 * from each source's in-use flag rather than from slot contents.
 */
using UnityEngine;

public class VS2FleetItemListSlot : MonoBehaviour, IVS2FleetItemSlot
{
    public GameObject prefabItemDragButton;
    [HideInInspector]
    public VS2FleetItemDragButton itemButton;
    VS2FleetItemListView _view;

    public void Init(VS2FleetItemListView v)
    {
        _view = v;
    }

    void Awake()
    {
        var go = Instantiate(prefabItemDragButton);
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        itemButton = go.GetComponent<VS2FleetItemDragButton>();
        itemButton.Init(this);
    }

    public void HideItem()
    {
        itemButton.gameObject.SetActive(false);
    }

    public void ShowItem(VS2GenericSource source)
    {
        itemButton.gameObject.SetActive(true);
        itemButton.Show(source);
    }

    public void Refresh()
    {
        if (itemButton.gameObject.activeSelf)
        {
            itemButton.Refresh();
        }
    }

    public void Take()
    {
        _view.Reload();
    }

    public void Put(VS2GenericSource source)
    {
        _view.Reload();
    }

    public VS2GenericSource Get()
    {
        return itemButton.source;
    }
}
