/*
 * Shimmering sprite whose alpha ping-pongs between startAlpha and endAlpha over a randomized
 * period. A duration of zero or less turns the shimmer off and pins alpha at startAlpha.
 */
using UnityEngine;

public class SpriteLightShine : SpriteGlow
{
    public float startAlpha = 0.75f;
    public float endAlpha = 0.25f;
    public float duration = 1f;
    public bool durationDiff = false;
    public int durationCounterAdd = 0;

    void OnEnable()
    {
        // This applies the current alpha as soon as the component is enabled, instead of waiting
        // for the next frame.
        Update();
    }

    protected override void Awake()
    {
        base.Awake();
        // Duration is jittered to 0.8–1.2x so copies drift out of phase. With durationDiff, odd
        // values of frameCount plus durationCounterAdd get 1.0–1.2x and even ones get 0.3–0.5x.
        if (!durationDiff) duration = Random.Range(0.8f, 1.2f) * duration;
        else
        {
            if ((Time.frameCount + durationCounterAdd) % 2 == 1) duration = Random.Range(1.0f, 1.2f) * duration;
            else duration = Random.Range(0.3f, 0.5f) * duration;
        }

        _renderer = GetComponent<SpriteRenderer>();
        _color = _renderer.color;

        if (duration <= 0) _renderer.color = _color.Alpha(startAlpha);
    }

    public override void SetColor(Color color)
    {
        if (useFactionColor)
            _renderer.color = _color = Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor).Alpha(_renderer.color.a);

        if (duration <= 0) _renderer.color = _color.Alpha(startAlpha);
    }

    public virtual void Update()
    {
        if (Common.pause) return;

        if (duration > 0)
        {
            // For example, duration 1 at time 1.5 gives value 0.5, halfway between the two alphas.
            var value = Mathf.PingPong(Time.time, duration) / duration;
            var alpha = Mathf.Lerp(startAlpha, endAlpha, value);
            _renderer.color = _color.Alpha(alpha);
        }
    }
}
