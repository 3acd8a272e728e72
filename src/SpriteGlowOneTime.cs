/*
 * Plays a one-shot flash: it fades from offAlpha to onAlpha, holds for stayDuration, fades back,
 * then hides the renderer. The sequence is built on the first Play, kept alive with auto-kill off,
 * and restarted on later plays. Stop rewinds it and hides the sprite immediately. _inPlay blocks
 * overlapping plays until the sequence completes or is stopped.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class SpriteGlowOneTime : SpriteGlow
{
    public float offAlpha;
    public float onAlpha;
    public float onDuration;
    public float stayDuration;
    public float offDuration = 0.1f;
    private bool _inPlay;
    public bool inPlay { get { return _inPlay; } }
    private Sequence _seq;

    protected override void Awake()
    {
        base.Awake();

        _renderer.enabled = false;
        _color = _renderer.color;
        _renderer.color = _color.Alpha(offAlpha);
        _inPlay = false;
    }

    public override void SetColor(Color color)
    {
        base.SetColor(color);
        // The base call may change the renderer color, so the cached tint is refreshed from it.
        _color = _renderer.color;
    }

    void OnDisable()
    {
        Stop();
    }

    public void Stop()
    {
        _seq.Rewind();
        _inPlay = false;
        _renderer.enabled = false;
    }

    public void Play()
    {
        if (_inPlay) return;

        _renderer.enabled = true;
        _inPlay = true;

        if (_seq == null)
        {
            _seq = DOTween.Sequence();

            _seq.Append(DOVirtual.Float(offAlpha, onAlpha, onDuration, (f) =>
            {
                _renderer.color = _color.Alpha(f);
            }))
             .AppendInterval(stayDuration)
             .Append(DOVirtual.Float(onAlpha, offAlpha, offDuration, (f) =>
             {
                 _renderer.color = _color.Alpha(f);
             }))
             .OnComplete(() =>
             {
                _renderer.enabled = false;
                _inPlay = false;
             })
             .SetAutoKill(false);
        }
        else _seq.Restart();
    }
}
