using UnityEngine;

/// <summary>
/// A visual effect on a model, played in a colour and stopped.
/// </summary>
public class Effect : MonoBehaviour
{
    public virtual void Play()
    {
    }

    public virtual void Play(Color color)
    {
    }

    public virtual void Stop()
    {
    }
}
