using UnityEngine;

public class CibaPopupWindowHelper
{
    /// <summary>
    /// The world point beside a rect: dir (-1 to 1 on each axis) picks the edge from the centre,
    /// and offset moves the point further out along dir.
    /// </summary>
    public static Vector2 GetPopupWorldPoint(RectTransform rect, Vector2 dir, float offset)
    {
        Vector2 size = Vector2.Scale(rect.sizeDelta, rect.lossyScale);
        Vector2 center = rect.TransformPoint(rect.rect.center);
        return center + new Vector2(dir.x * size.x / 2f, dir.y * size.y / 2f) + dir.normalized * offset;
    }
}
