using UnityEngine;

/// <summary>
/// A shown number that moves toward its target instead of jumping: at least minSpeed a second,
/// and fast enough to cover the gap in about time seconds.
/// </summary>
public class CibaGradientNumber
{
    float _value;
    float _target;
    float _minSpeed;
    float _time;

    public CibaGradientNumber(float value, float minSpeed, float time)
    {
        _value = _target = value;
        _minSpeed = minSpeed;
        _time = time;
    }

    /// <summary>
    /// Shows the value at once.
    /// </summary>
    public void Init(float value)
    {
        _value = _target = value;
    }

    public void Set(float target)
    {
        _target = target;
    }

    public float Get()
    {
        return _value;
    }

    public void Update(float deltaTime)
    {
        float gap = Mathf.Abs(_target - _value);
        float step = Mathf.Max(_minSpeed, gap / _time) * deltaTime;
        _value = step >= gap ? _target : _value + Mathf.Sign(_target - _value) * step;
    }
}
