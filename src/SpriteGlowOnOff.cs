/*
 * Fades a sprite in and out on demand. Play enables the renderer and tweens alpha from its current
 * value to onAlpha. Stop tweens alpha to offAlpha and disables the renderer when done. Each call
 * kills any running tween with this id first, and _inPlay turns repeated calls into no-ops.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class SpriteGlowOnOff : SpriteGlow
{
    public float offAlpha;
    public float onAlpha;
    public float onDuration;
    public float offDuration = 0.2f;
    private bool _inPlay;
    public bool inPlay { get { return _inPlay; } }

    protected override void Awake()
    {
        base.Awake();

        _color = _renderer.color;
        _renderer.color = _color.Alpha(0f);
        _renderer.enabled = false;
    }

    void OnDisable()
    {
        Stop();
    }

    public void Stop()
    {
        if (!_inPlay) return;

        _inPlay = false;
        DOTween.Kill(this);
        // Starting from the current alpha lets a stop smoothly interrupt a fade-in that is only
        // partly done.
        DOVirtual.Float(_renderer.color.a, offAlpha, offDuration, (f) =>
        {
            _renderer.color = _color.Alpha(f);
        }).SetId(this).OnComplete(()=>
        {
            _renderer.enabled = false;
        });
    }

    public void Play()
    {
        if (_inPlay) return;
        _inPlay = true;
        
        DOTween.Kill(this);

        _renderer.enabled = true;

        DOVirtual.Float(_renderer.color.a, onAlpha, onDuration, (f) =>
        {
            _renderer.color = _color.Alpha(f);
        })
        .SetId(this);
    }
}
