/*
 * Fades a sprite renderer's alpha with DOTween in two modes, tracked in _inPlay: a one-shot rise,
 * hold and fall sequence, and a sustained fade-on that lasts until StopOnOff fades it off. Awake
 * records the renderer's color as the base whose alpha every tween rewrites. Per-call fades carry
 * this object as id, so each start or stop first kills the fade before it. Stop picks the matching
 * stop for the current mode.
 */
using UnityEngine;
using DG.Tweening;


public class FlameGlow : SpriteGlow
{
	public float offAlpha;
	public float onAlpha;
	public float offDuration = 0.2f;
	public float onDuration;
	public float stayDuration;

	public bool inPlay
	{
		get { return _inPlay > 0; }
	}

	/// <summary>
	/// 0 is idle, 1 the one-shot sequence, 2 the sustained fade; the Play and Stop guards compare
	/// against these values.
	/// </summary>
	private int _inPlay;

	/// <summary>
	/// Built by the first PlayOneTime and restarted by later ones; the id-based kills here do not
	/// reach it, so it is paused or rewound directly.
	/// </summary>
	private Sequence _seq;

	protected override void Awake()
	{
		base.Awake();

		_color = _renderer.color;
		// Starts transparent and disabled, so nothing shows until a Play call enables the
		// renderer.
		_renderer.color = CibaColor.Alpha(_color, 0);
		_renderer.enabled = false;

		_inPlay = 0;
	}

	public void StartSprint()
	{
		PlayOnOff();
	}

	public void StopSprint()
	{
		StopOnOff();
	}

	void OnDisable()
	{
		_seq.Rewind(true);
		_inPlay = 0;
		_renderer.enabled = false;
		DOTween.Kill(this);
	}

	void OnDestroy()
	{
		// The sequence is kept for reuse with auto-kill off and no id, so it is killed here.
		if (_seq != null)
			_seq.Kill();
	}

	public void Stop()
	{
		if (_inPlay == 1)
			StopOneTime();
		else if (_inPlay == 2)
			StopOnOff();
	}

	public void StopOnOff()
	{
		if (_inPlay != 2)
			return;

		_inPlay = 0;
		DOTween.Kill(this);
		// Fades from the current alpha, so stopping mid fade-in carries on without a jump; the
		// renderer is hidden only once the fade ends.
		DOVirtual.Float(_renderer.color.a, offAlpha, offDuration,
			f => _renderer.color = CibaColor.Alpha(_color, f))
			.SetId(this)
			.OnComplete(() => _renderer.enabled = false);
	}

	public void PlayOnOff()
	{
		if (_inPlay == 2)
			return;

		// Pausing keeps a running one-shot sequence from writing alpha while the sustained fade
		// takes over.
		_seq.Pause();
		_inPlay = 2;
		DOTween.Kill(this);

		_renderer.enabled = true;
		DOVirtual.Float(_renderer.color.a, onAlpha, onDuration,
			f => _renderer.color = CibaColor.Alpha(_color, f))
			.SetId(this);
	}

	public void StopOneTime()
	{
		_seq.Rewind(true);
		_inPlay = 0;
		_renderer.enabled = false;
	}

	public void PlayOneTime()
	{
		if (_inPlay == 1)
			return;

		DOTween.Kill(this);
		_renderer.enabled = true;
		_inPlay = 1;

		if (_seq == null)
		{
			_seq = DOTween.Sequence()
				.Append(
					DOVirtual.Float(offAlpha, onAlpha, onDuration,
						f => _renderer.color = CibaColor.Alpha(_color, f))
				)
				.AppendInterval(stayDuration)
				.Append(
					DOVirtual.Float(onAlpha, offAlpha, offDuration,
						f => _renderer.color = CibaColor.Alpha(_color, f))
				)
				.OnComplete(() =>
					{
						// Clearing the mode on completion lets the next PlayOneTime pass its
						// guard.
						_renderer.enabled = false;
						_inPlay = 0;
					})
				.SetAutoKill(false);
		}
		else
			_seq.Restart(true);
	}
}
