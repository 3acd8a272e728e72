using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message shown at a point, such as an error beside the button that was refused; it
/// goes away by itself after two seconds, or when the next one shows.
/// </summary>
public class CibaPopupTextWindow : MonoBehaviour
{
    static CibaPopupTextWindow _current;

    public static void ShowMsg(string msg, Vector3 worldPoint)
    {
        if (_current != null)
            Destroy(_current.gameObject);

        GameObject go = new GameObject("PopupTextWindow");
        go.transform.position = worldPoint;
        go.AddComponent<Text>().text = msg;
        _current = go.AddComponent<CibaPopupTextWindow>();
        Destroy(go, 2f);
    }

    public static void ShowMsg(string msg)
    {
        ShowMsg(msg, Vector3.zero);
    }

    public static void ShowMsgWithKey(string key, Vector3 worldPoint)
    {
        ShowMsg(CibaLocalization.GetUI(key), worldPoint);
    }

    public static void ShowMsgWithKey(string key)
    {
        ShowMsgWithKey(key, Vector3.zero);
    }
}
