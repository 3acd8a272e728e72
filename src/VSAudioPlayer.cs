using UnityEngine;

public enum VSAudio
{
    StationBGM,
    UIButtonClick,
    UICancel,
    UIError,
    UILevelUp,
    UIUnlock,
    UISell,
    UIChestGet,
    UIDriverBuild,
    UIPartInstall,
    UIUnitAdd,
    UIUnitUse,
    FireNormal,
    FireIon,
    FireLance,
}

/// <summary>
/// Plays the background music and the sounds; it lives on one object kept across scenes. Each
/// sound is the clip Audio/&lt;name&gt; in Resources. Nothing plays while the sound option is off.
/// </summary>
public class VSAudioPlayer : MonoBehaviour
{
    static VSAudioPlayer _instance;

    AudioSource _bgm;
    AudioSource _sound;

    public static void Init()
    {
        if (_instance != null)
            return;

        GameObject go = new GameObject("VSAudioPlayer");
        DontDestroyOnLoad(go);
        _instance = go.AddComponent<VSAudioPlayer>();
        _instance._bgm = go.AddComponent<AudioSource>();
        _instance._sound = go.AddComponent<AudioSource>();
    }

    static AudioClip _Clip(VSAudio audio)
    {
        return Resources.Load<AudioClip>("Audio/" + audio.ToString());
    }

    public static void PlayBGM(int index, bool loop)
    {
        _PlayBGM(Resources.Load<AudioClip>("Audio/BGM" + index), loop);
    }

    public static void PlayBGM(VSAudio audio)
    {
        _PlayBGM(_Clip(audio), true);
    }

    static void _PlayBGM(AudioClip clip, bool loop)
    {
        if (!VSOption.soundEnable)
            return;
        _instance._bgm.clip = clip;
        _instance._bgm.loop = loop;
        _instance._bgm.Play();
    }

    public static void StopBGM()
    {
        _instance._bgm.Stop();
    }

    /// <summary>
    /// Plays the sound on its own source, cutting the one that played there before.
    /// </summary>
    public static void Play(VSAudio audio, float volume = 1f)
    {
        if (!VSOption.soundEnable)
            return;
        _instance._sound.clip = _Clip(audio);
        _instance._sound.volume = volume;
        _instance._sound.Play();
    }

    /// <summary>
    /// Plays the sound over whatever else is playing.
    /// </summary>
    public static void PlayOneShot(VSAudio audio, float volume = 1f)
    {
        if (!VSOption.soundEnable)
            return;
        _instance._sound.PlayOneShot(_Clip(audio), volume);
    }
}
