/// <summary>
/// An engine flame on a model.
/// </summary>
public abstract class FlameEffectBase : Effect
{
    public abstract void StartFlame();

    public virtual void StartSprint(float duration)
    {
    }

    public virtual void StopSprint()
    {
    }
}
