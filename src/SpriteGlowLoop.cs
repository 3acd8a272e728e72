/*
 * Endless alpha loop. At Awake it shows the sprite and starts a DOTween float that yoyos alpha
 * between startAlpha and endAlpha forever, using this component as the tween id.
 */
using UnityEngine;
using DG.Tweening;

public class SpriteGlowLoop : SpriteGlow
{
    public float startAlpha;
    public float endAlpha;
    public float duration;
    private bool _inPlay;
    public bool inPlay { get { return _inPlay; } }

    protected override void Awake()
    {
        base.Awake();

        _color = _renderer.color;
        _renderer.enabled = true;
        _inPlay = true;
        Play();
    }

    void OnDisable()
    {
        // Killing the tween by id stops the loop, and nothing here restarts it when the component
        // is enabled again.
        DOTween.Kill(this);
    }

    public void Play()
    {
        DOVirtual.Float(startAlpha, endAlpha, duration, (f) =>
        {
            _renderer.color = _color.Alpha(f);
        })
        .SetId(this).SetLoops(-1, LoopType.Yoyo);
    }
}
