using UnityEngine;

/// <summary>
/// A longer message, such as a skill's description, shown at a point in a window of fixed width.
/// Nothing is drawn here, so it shows as the short message window does.
/// </summary>
public class CibaPopupFixWidthWindow
{
    public static void ShowMsg(string msg, Vector3 worldPoint)
    {
        CibaPopupTextWindow.ShowMsg(msg, worldPoint);
    }
}
