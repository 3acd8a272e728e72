/*
 * Pulsing light whose period and tint switch among three modes. Normal uses the base duration and
 * color, fast halves the duration and uses colorFast, and slow doubles it and uses colorSlow.
 * Update fades alpha between startAlpha and endAlpha with the current period.
 */
using UnityEngine;

public class SpriteDrone : SpriteLightShine
{
    private float _curDuration;
    private Color _curColor;
    public Color colorFast;
    public Color colorSlow;

    public override void SetColor(Color color)
    {
        base.SetColor(color);
        // This resets both mode colors and the current tint, so SetColorFast must be called after
        // SetColor to keep a distinct fast color.
        colorFast = colorSlow = _curColor = _color;
    }

    protected override void Awake()
    {
        base.Awake();
        _curDuration = duration;
        _curColor = _color;
    }

    public void SetColorFast(Color color)
    {
        colorFast = color;
    }

    public void SetColorSlow(Color color)
    {
        colorSlow = color;
    }

    public void SetDurationFast()
    {
        _curDuration = duration * 0.5f;
        _curColor = colorFast;
    }

    public void SetDurationNormal()
    {
        _curDuration = duration;
        _curColor = _color;
    }

    public void SetDurationSlow()
    {
        _curDuration = duration * 2f;
        _curColor = colorSlow;
    }

    public override void Update()
    {
        if (Common.pause) return;

        if (duration > 0)
        {
            var value = Mathf.PingPong(Time.time, _curDuration) / _curDuration;
            var alpha = Mathf.Lerp(startAlpha, endAlpha, value);
            _renderer.color = _curColor.Alpha(alpha);
        }
    }
}
