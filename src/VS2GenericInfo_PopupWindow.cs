/*
 * A single popup that shows generic item info at a click position. Awake registers the instance
 * for the static calls and hides it. Show fills the attached main panel, places the popup at the
 * click and clamps it inside its parent. A quarter-second tween then sets enableClose, after which
 * Update hides the popup on any new touch that lands off every clickable element.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections.Generic;

[RequireComponent(typeof(VSGenericInfo_MainPanel))]
class VS2GenericInfo_PopupWindow : VSGenericInfo_Clickable
{
    private static VS2GenericInfo_PopupWindow inst;
    private float value;
    private bool inShown;
    private bool enableClose;
    public static void ShowGenericInfo(VSGenericSource source, Vector2 clickPosition)
    {
        inst.Show(source, clickPosition);
    }
    public static void HideTech()
    {
        inst.Hide();
    }
    public static bool isInShown { get { return inst.inShown; } }
    void Awake()
    {
        inst = this;
        // The level-up buttons report their item's change, which this popup then draws again.
        VSFleetUIEvent.onItemChange = source => GetComponent<VSGenericInfo_MainPanel>().Refresh();
        gameObject.SetActive(false);
    }
    bool _IsPointerTouchButNotOnButton()
    {
        Vector2 touchPos = new Vector2();
        bool findTouch = false;
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    touchPos = Input.GetTouch(i).position;
                    findTouch = true;
                    break;
                }
            }
        }
        // Only a touch that began this frame counts, so held or moving touches never close the
        // popup.
        if (!findTouch) return false;

        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = touchPos;
        bool overButton = false;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        foreach (RaycastResult result in results)
        {
            // A hit on anything carrying a VSGenericInfo_Clickable keeps the popup open, and that
            // includes this popup itself, since it derives from that class.
            if (result.gameObject.GetComponent<VSGenericInfo_Clickable>())
            {
                overButton = true;
            }
        }
        return !overButton;
    }
    void Update()
    {
        if(inShown && enableClose)
        {
            if (_IsPointerTouchButNotOnButton())
            {
                Hide();
            }
        }
    }
	public void Hide() 
	{
		gameObject.SetActive(false);
		inShown = false;
        enableClose = false;
        value = 0;
	}
    void _ClampToWindow()
    {
        RectTransform self = GetComponent<RectTransform>();
        Vector3 pos = self.localPosition;
        // These bounds keep the popup's rect inside the parent rect. For example, a parent
        // spanning x -500 to 500 and a popup spanning -100 to 100 limit x to -400 to 400.
        Vector3 minPosition = transform.parent.GetComponent<RectTransform>().rect.min - self.rect.min;
        Vector3 maxPosition = transform.parent.GetComponent<RectTransform>().rect.max - self.rect.max;

        pos.x = Mathf.Clamp(self.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(self.localPosition.y, minPosition.y, maxPosition.y);

        self.localPosition = pos; 
    }
	public void Show(VSGenericSource source, Vector2 position) 
    {
        gameObject.SetActive(true);
		inShown = true;
        GetComponent<VSGenericInfo_MainPanel>().Show(source);

        Vector2 localPoint;
        // A null camera treats the position as screen space, as for an overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out localPoint);

        var parentRect = transform.parent.GetComponent<RectTransform>(); 
        var compRect = GetComponent<RectTransform>();

        compRect.localPosition = localPoint; 
        _ClampToWindow(); 

        // Reset on every Show, so the touch that opened or moved the popup cannot close it before
        // the tween completes.
        enableClose = false;

        // Stopping any running tween restarts the delay on each Show.
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", 0.250f,
            "ignoretimescale", true,
            "onupdate", "_OnUpdate",
            "oncomplete", "_EnableClose"));
	}    
    void _OnUpdate(float v)
    {
    }
    void _EnableClose()
    {
        enableClose = true;
    }
}
