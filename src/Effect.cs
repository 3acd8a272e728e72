using UnityEngine;

/// <summary>
/// A visual effect on a model, played in a colour and stopped. A one-time effect (a hit, an
/// explosion) frees itself back to its pool when it has played.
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

    /// <summary>
    /// Takes the sizes and colour an effect is placed with.
    /// </summary>
    public virtual void ApplyParams(EffectParams effectParams)
    {
    }

    public void Free()
    {
        EffectManager.Free(gameObject);
    }
}
