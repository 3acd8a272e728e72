using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the progress of a scene load; it goes with the old scene when the new one opens.
/// </summary>
public class VSLoadingPanel : MonoBehaviour
{
    AsyncOperation _async;
    Text _text;

    /// <summary>
    /// Loads a scene, showing its progress.
    /// </summary>
    public static void Load(string sceneName)
    {
        Show(SceneManager.LoadSceneAsync(sceneName));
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
