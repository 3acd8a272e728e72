/*
 * Shows or hides a sprite halo either at once (Play, Stop) or by fading alpha with DOTween (Play
 * and Stop with a duration). The sprite's color from Awake is the full-on target. Fades carry this
 * object as id, so each call kills the fade before it. ApplyParams sizes the halo in world units.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(SpriteRenderer))]
public class HaloEffect : Effect
{
	protected SpriteRenderer _renderer;
	private bool _inPlay;
	private Color _color;

	public bool inPlay
	{
		get { return _inPlay; }
	}

	protected void Awake()
	{
		_renderer = GetComponent<SpriteRenderer>();
		_color = _renderer.color;
	}

	void _SetSize(float sizeX, float sizeY)
	{
		var lossyScale = transform.parent.lossyScale;
		// Dividing by the parent's world scale makes the world size equal the requested size: with
		// parent x scale 2 and sizeX 10, local x is 5.
		transform.localScale = new Vector3(sizeX / lossyScale.x, sizeY / lossyScale.y, 1);
	}

	public override void ApplyParams(EffectParams effectParams)
	{
		var haloParams = effectParams as EffectParamsHalo;
		_SetSize(haloParams.sizeX, haloParams.sizeY);
	}

	public override void Stop()
	{
		_inPlay = false;
		_renderer.enabled = false;
		// Leaves alpha at 0, so a later Play(duration) fades up from transparent.
		_renderer.color = CibaColor.Alpha(_color, 0);
	}

	public void Stop(float duration)
	{
		if (!_inPlay)
			return;

		_inPlay = false;
		DOTween.Kill(this);
		DOVirtual.Float(_renderer.color.a, 0, duration,
			f => _renderer.color = CibaColor.Alpha(_color, f))
			.SetId(this)
			.OnComplete(() =>
			{
				_renderer.enabled = false;
			});
	}

	public override void Play()
	{
		_inPlay = true;
		DOTween.Kill(this);
		_renderer.enabled = true;
		_renderer.color = _color;
	}

	public void Play(float duration)
	{
		if (_inPlay)
			return;

		_inPlay = true;
		DOTween.Kill(this);

		_renderer.enabled = true;
		DOVirtual.Float(_renderer.color.a, _color.a, duration,
			f => _renderer.color = CibaColor.Alpha(_color, f))
			.SetId(this);
	}

    public override void Play(Color color)
    {
        // The new color keeps the stored alpha and becomes the base for later fades.
        _renderer.color = _color = CibaColor.Alpha(color, _color.a);
        Play();
    }
}
