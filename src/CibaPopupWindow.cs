using UnityEngine;

/// <summary>
/// A popup dialog placed beside what opened it: Show puts its top edge (upOrDown) or its bottom
/// edge at the point, kept inside its parent when clamp is set.
/// </summary>
public class CibaPopupWindow : MonoBehaviour
{
    public CibaPopupWindow Show(Vector2 worldPoint, bool upOrDown, bool clamp)
    {
        RectTransform rt = transform as RectTransform;
        rt.pivot = upOrDown ? new Vector2(0.5f, 1f) : new Vector2(0.5f, 0f);
        rt.position = worldPoint;
        RectTransform parent = transform.parent as RectTransform;
        if (clamp && parent != null)
        {
            Vector3 pos = rt.localPosition;
            Vector2 min = parent.rect.min - rt.rect.min;
            Vector2 max = parent.rect.max - rt.rect.max;
            pos.x = Mathf.Clamp(pos.x, min.x, max.x);
            pos.y = Mathf.Clamp(pos.y, min.y, max.y);
            rt.localPosition = pos;
        }
        return this;
    }
}
