using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message line of a scene, such as a battle's event news: one short message that goes away by
/// itself after two seconds, or when the next one shows.
/// </summary>
public class CibaMsgScrollManager : MonoBehaviour
{
    static CibaMsgScrollManager _current;

    public static void ShowMsg(string msg)
    {
        if (_current != null)
            Destroy(_current.gameObject);

        GameObject go = new GameObject("MsgScroll");
        go.AddComponent<Text>().text = msg;
        _current = go.AddComponent<CibaMsgScrollManager>();
        Destroy(go, 2f);
    }

    public static void ShowSceneMsgWithKey(string key)
    {
        ShowMsg(CibaLocalization.GetScene(key));
    }
}
