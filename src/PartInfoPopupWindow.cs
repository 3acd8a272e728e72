//提示框

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton popup holding one PartInfoPanel. The static Show, Hide and isInShown use the instance
/// registered in Awake, so Awake must have run before any static call.
/// </summary>
public class PartInfoPopupWindow : MonoBehaviour {
    static PartInfoPopupWindow inst;

    public PartInfoPanel panelPartInfo;

    float value = 0;
    bool inShown = false;
    bool enableClose = false;

    public static PartInfoPanel Show(Vector2 clickPosition, bool upOrDown = true) {
        return inst.Show_(clickPosition, upOrDown);
    }
    public static void Hide() {
        inst.Hide_();
    }

    public static bool isInShown {
        get { return inst.inShown; }
    }

    void Awake() {
        // Registers itself as the instance and starts hidden.
        inst = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true only when a touch began this frame and no UI object under it belongs to this
    /// popup. Only the first began touch is used, and mouse input is not checked.
    /// </summary>
    bool _IsPointerTouchButNotOnButton() {
        Vector2 tapPosition = new Vector2();
        bool isTouched = false;

        if (Input.touches.Length > 0) {
            for (int i = 0; i < Input.touches.Length; i++) {
                if (Input.GetTouch(i).phase == TouchPhase.Began) {
                    tapPosition = Input.GetTouch(i).position;
                    isTouched = true;
                    break;
                }
            }
        }
        if (!isTouched) { return false; }

        var pointer = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        pointer.position = tapPosition;
        bool result = false;
        var raycastResults = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointer, raycastResults);

        foreach (var a in raycastResults) {
            if (a.gameObject.transform.IsChildOf(transform)) {
                result = true;
            }
        }

        return !result;
    }

    void Update() {
        // enableClose stays false until the open animation completes, so the tap that opened the
        // popup cannot close it at once.
        if (inShown && enableClose && _IsPointerTouchButNotOnButton()) {
            Hide();
        }
    }

    public void Hide_() {
        gameObject.SetActive(false);
        inShown = false;
        enableClose = false;
        value = 0;
        panelPartInfo.Hide();
    }

    void _ClampToWindow() {
        RectTransform rt = GetComponent<RectTransform>();

        Vector3 pos = rt.localPosition;
        // Unlike the panel's clamp, this keeps a 20-unit margin from every parent edge.
        Vector3 minPosition = transform.parent.GetComponent<RectTransform>().rect.min - rt.rect.min + new Vector2(20, 20);
        Vector3 maxPosition = transform.parent.GetComponent<RectTransform>().rect.max - rt.rect.max - new Vector2(20, 20);

        pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

        rt.localPosition = pos;
    }

    public PartInfoPanel Show_(Vector2 position, bool upOrDown) {
        _Show(position, upOrDown);
        return panelPartInfo;
    }

    void _Show(Vector2 position, bool upOrDown) {
        gameObject.SetActive(true);
        inShown = true;
        RectTransform rt = GetComponent<RectTransform>();

        if (upOrDown) {
            // A top-left pivot makes the popup hang below the point; a bottom-left pivot makes it
            // rise above it.
            rt.pivot = new Vector3(0, 1, 0);
        } else {
            rt.pivot = new Vector3(0, 0, 0);
        }

        Vector2 outPosition;
        // Converts the screen point into the parent's local space; a null camera is what Unity
        // expects for an overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out outPosition);

        rt.localPosition = outPosition;
        _ClampToWindow();

        enableClose = false;

        // Stopping any running tween restarts the 0.25 s timer, and closing is re-enabled only by
        // its oncomplete callback.
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.25f, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_EnableClose"));
    }

    void _OnUpdate(float v) {
    }
    void _EnableClose() {
        enableClose = true;
    }
}
