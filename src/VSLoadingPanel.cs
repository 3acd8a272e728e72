using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the progress of a scene load; it goes with the old scene when the new one opens.
/// </summary>
public class VSLoadingPanel : MonoBehaviour
{
    AsyncOperation _async;
    Text _text;

    /// <summary>
    /// Loads the scene and shows how far it has come.
    /// </summary>
    public static void Load(string scene)
    {
        Show(UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene));
    }

    public static void Show(AsyncOperation async)
    {
        GameObject go = new GameObject("VSLoadingPanel");
        VSLoadingPanel panel = go.AddComponent<VSLoadingPanel>();
        panel._text = go.AddComponent<Text>();
        panel._async = async;
        panel.Update();
    }

    void Update()
    {
        _text.text = (_async.progress * 100f).ToString("f0") + "%";
    }
}
