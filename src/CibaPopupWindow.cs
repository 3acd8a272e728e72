using UnityEngine;

/// <summary>
/// A popup that opens beside a point: above it, or below it when down is set.
/// </summary>
public class CibaPopupWindow : MonoBehaviour
{
    /// <summary>
    /// Places the popup with its near edge on the point; with keepInScreen it is moved back inside
    /// the screen.
    /// </summary>
    public CibaPopupWindow Show(Vector2 point, bool down, bool keepInScreen)
    {
        RectTransform rect = transform as RectTransform;
        Vector2 position = point + new Vector2(0f, (down ? -0.5f : 0.5f) * rect.sizeDelta.y);
        if (keepInScreen)
        {
            position.x = Mathf.Clamp(position.x, rect.sizeDelta.x / 2f, Mathf.Max(rect.sizeDelta.x / 2f, Screen.width - rect.sizeDelta.x / 2f));
            position.y = Mathf.Clamp(position.y, rect.sizeDelta.y / 2f, Mathf.Max(rect.sizeDelta.y / 2f, Screen.height - rect.sizeDelta.y / 2f));
        }
        transform.position = position;
        return this;
    }
}
