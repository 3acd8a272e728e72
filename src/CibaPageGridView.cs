using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A grid shown a page at a time: pageSize frames made from prefabGridFrame under gridRoot, with
/// previous and next buttons and a "page/pages" text. A frame whose index is under the count is
/// enabled and shown by the subclass; the rest of the last page is disabled, which hides it unless
/// the subclass shows disabled frames its own way.
/// </summary>
public class CibaPageGridView : MonoBehaviour
{
    public GameObject prefabGridFrame;
    public Transform gridRoot;
    public int pageSize = 20;
    public Button buttonPrev;
    public Button buttonNext;
    public Text textPage;

    List<GameObject> _frames = new List<GameObject>();
    int _count;
    int _page;

    int pageCount
    {
        get { return Mathf.Max(1, (_count + pageSize - 1) / pageSize); }
    }

    protected virtual void Awake()
    {
        for (int i = 0; i < pageSize; i++)
        {
            GameObject frame = Instantiate(prefabGridFrame);
            frame.name = prefabGridFrame.name;
            frame.transform.SetParent(gridRoot, false);
            _frames.Add(frame);
            OnGridFrameInit(frame);
        }
        if (buttonPrev != null)
            buttonPrev.onClick.AddListener(() => _ShowPage(_page - 1));
        if (buttonNext != null)
            buttonNext.onClick.AddListener(() => _ShowPage(_page + 1));
    }

    /// <summary>
    /// Shows count items from the first page.
    /// </summary>
    public void ShowView(int count)
    {
        _count = count;
        _ShowPage(0);
    }

    /// <summary>
    /// Shows count items and stays on the current page, or the last one there is.
    /// </summary>
    public void ReloadView(int count)
    {
        _count = count;
        _ShowPage(Mathf.Min(_page, pageCount - 1));
    }

    /// <summary>
    /// Shows the items of the current page again.
    /// </summary>
    public void RefreshView()
    {
        _ShowPage(_page);
    }

    /// <summary>
    /// Runs action on each enabled frame of the page, with its item's index.
    /// </summary>
    public void ForEach(Action<int, GameObject> action)
    {
        for (int i = 0; i < _frames.Count && _page * pageSize + i < _count; i++)
        {
            action(_page * pageSize + i, _frames[i]);
        }
    }

    void _ShowPage(int page)
    {
        _page = Mathf.Clamp(page, 0, pageCount - 1);
        for (int i = 0; i < _frames.Count; i++)
        {
            int index = _page * pageSize + i;
            if (index < _count)
            {
                OnGridFrameEnable(_frames[i]);
                OnItemShow(index, _frames[i]);
            }
            else
            {
                OnGridFrameDisable(_frames[i]);
            }
        }
        if (buttonPrev != null)
            buttonPrev.interactable = _page > 0;
        if (buttonNext != null)
            buttonNext.interactable = _page < pageCount - 1;
        if (textPage != null)
            textPage.text = (_page + 1) + "/" + pageCount;
    }

    protected virtual void OnItemShow(int index, GameObject item)
    {
    }

    protected virtual void OnGridFrameInit(GameObject item)
    {
    }

    protected virtual void OnGridFrameEnable(GameObject item)
    {
        item.SetActive(true);
    }

    protected virtual void OnGridFrameDisable(GameObject item)
    {
        item.SetActive(false);
    }
}
