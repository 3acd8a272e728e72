using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid of frames copied from prefabGridFrame under content, one for each item shown. A
/// subclass fills each frame in OnItemShow; frames left over from a longer list are hidden.
/// </summary>
public abstract class CibaPageGridView : MonoBehaviour
{
    public GameObject prefabGridFrame;
    public Transform content;

    List<GameObject> _frames = new List<GameObject>();
    int _count;

    protected virtual void Awake()
    {
        if (content == null)
        {
            content = transform;
        }
    }

    /// <summary>
    /// Shows count items from the first.
    /// </summary>
    public void ShowView(int count)
    {
        _count = count;
        while (_frames.Count < count)
        {
            GameObject frame = Instantiate(prefabGridFrame);
            frame.name = prefabGridFrame.name + _frames.Count;
            frame.transform.SetParent(content, false);
            _frames.Add(frame);
            OnGridFrameInit(frame);
        }
        for (int i = 0; i < _frames.Count; i++)
        {
            if (i < count)
            {
                _frames[i].SetActive(true);
                OnGridFrameEnable(_frames[i]);
                OnItemShow(i, _frames[i]);
            }
            else if (_frames[i].activeSelf)
            {
                OnGridFrameDisable(_frames[i]);
                _frames[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the list again after its items changed.
    /// </summary>
    public void ReloadView(int count)
    {
        ShowView(count);
    }

    /// <summary>
    /// Calls action for each frame in use, with its index.
    /// </summary>
    public void ForEach(Action<int, GameObject> action)
    {
        for (int i = 0; i < _count; i++)
        {
            action(i, _frames[i]);
        }
    }

    protected abstract void OnItemShow(int index, GameObject item);

    protected virtual void OnGridFrameInit(GameObject item)
    {
    }

    protected virtual void OnGridFrameEnable(GameObject item)
    {
    }

    protected virtual void OnGridFrameDisable(GameObject item)
    {
    }
}
