using UnityEngine;

/// <summary>
/// Plays the background music and the sounds; it lives on one object kept across scenes.
/// </summary>
public class VSAudioPlayer : MonoBehaviour
{
    static VSAudioPlayer _instance;

    AudioSource _bgm;

    public static void Init()
    {
        if (_instance != null)
            return;

        GameObject go = new GameObject("VSAudioPlayer");
        DontDestroyOnLoad(go);
        _instance = go.AddComponent<VSAudioPlayer>();
        _instance._bgm = go.AddComponent<AudioSource>();
    }

    public static void PlayBGM(int index, bool loop)
    {
        _instance._bgm.clip = Resources.Load<AudioClip>("Audio/BGM" + index);
        _instance._bgm.loop = loop;
        _instance._bgm.Play();
    }

    public static void StopBGM()
    {
        _instance._bgm.Stop();
    }
}
