/// <summary>
/// An engine flame on a model: lit and put out, a sprint and a reverse thrust, and shut down.
/// </summary>
public abstract class FlameEffectBase : Effect
{
    public abstract void StartFlame();

    public abstract void StopFlame();

    public abstract void StartSprint(float duration);

    public abstract void StopSprint();

    public virtual void StartBack()
    {
    }

    public virtual void StopBack()
    {
    }

    public virtual void Shutdown()
    {
    }
}
