/*
 * Plays a sprite animation on a renderer handed in each frame. Init stores the frames, duration
 * and alpha ramp, Play sets the loop count, direction and start time, and OnUpdate advances a
 * timer by frame time. OnUpdate then picks both the frame and the alpha from t, the fraction of
 * the duration gone, and stops after the last loop.
 */
using UnityEngine;

/// <summary>
/// A sprite animation: its frames shown in turn over the duration, a number of times (0 for ever),
/// with the alpha of its ramp.
/// </summary>
public class Anim
{
    Sprite[] _sprites;
    float _duration;
    TransparentRamp _ramp;
    float _timer;
    int _loopsLeft;
    bool _reverse;

    public bool isPlay { get; private set; }

    public void Init(Sprite[] sprites, float duration, TransparentRamp ramp)
    {
        _sprites = sprites;
        _duration = duration;
        _ramp = ramp;
    }

    public void Play(int loopTimes, bool reverse, float startTime)
    {
        _loopsLeft = loopTimes;
        _reverse = reverse;
        _timer = startTime;
        isPlay = true;
    }

    public void Stop()
    {
        isPlay = false;
    }

    public void OnUpdate(SpriteRenderer renderer)
    {
        if (!isPlay || renderer == null)
        {
            return;
        }
        _timer += Time.deltaTime;
        // A zero or negative duration makes t 1 on every frame.
        float t = _duration > 0f ? _timer / _duration : 1f;
        if (t >= 1f)
        {
            // A count of 1 ends on the final frame; 0 or below never reaches 1, so it loops for
            // ever.
            if (_loopsLeft == 1)
            {
                isPlay = false;
                t = 1f;
            }
            else
            {
                if (_loopsLeft > 1)
                {
                    _loopsLeft--;
                }
                // Keeps the overshoot, so timing does not drift: with duration 1 and timer 1.2,
                // the next loop starts at 0.2.
                _timer -= _duration;
                t -= 1f;
            }
        }
        if (_reverse)
        {
            t = 1f - t;
        }
        if (_sprites != null && _sprites.Length > 0)
        {
            // With 4 sprites, t 0.6 gives index 2; t 1 gives 4, clamped to the last index, 3.
            renderer.sprite = _sprites[Mathf.Min(_sprites.Length - 1, (int)(t * _sprites.Length))];
        }
        if (_ramp != null)
        {
            renderer.color = CibaColor.Alpha(renderer.color, _ramp.Evaluate(t));
        }
    }
}
