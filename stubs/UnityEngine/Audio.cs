// Stand-in for Unity's AudioSource and AudioClip: they hold what is set on them and play nothing.
namespace UnityEngine
{
    /// <summary>A blank placeholder carrying the name of the path it was loaded from.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
