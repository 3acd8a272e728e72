/*
 * Animates a two-sprite flame by scaling its transform through a small state machine run from
 * Update. Starting grows the scale from 0 to minScale over 0.25 s, Doing ping-pongs between
 * minScale and maxScale, and Stoping shrinks from the last scale to 0 over 0.25 s before the
 * object deactivates itself. StartFlame and StopFlame only switch states and reset the timer, and
 * Play only sets sprite colors. Every scale multiplies the scale captured in Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FlameTK2Effect : FlameEffectBase
{
	enum State
	{
		Starting,
		Stoping,
		Doing,
		Stopped
	}

	State m_State = State.Stopped;

	public tk2dSprite tkSpriteCore;
	public tk2dSprite tkSpriteGlow;


	public bool scaleTrans = true;
	public bool alphaTrans = false;

	public Color color;
	public float minScale = 1f;
	public float maxScale = 1.2f;
	public float minCoreAlpha = 0.3f;
	public float maxCoreAlpha = 0.75f;
	public float minGlowAlpha = 0.2f;
	public float maxGlowAlpha = 0.3f;

	public float coreWhiteFactor = 0.6f;

	Vector3 _orignScale;
	private float durationTime = 0.05f;

	const float startDurationTime = 0.25f;
	const float stopDurationTime = 0.25f;

	float m_Timer;

	float _curScale;

	void Awake()
	{
		_orignScale = transform.localScale;

		m_State = State.Stopped;

		// Varies the pulse period by up to 10% per instance, e.g. 0.05 becomes between 0.045 and
		// 0.055 s, so several flames pulse out of step.
		durationTime *= UnityEngine.Random.Range(0.9f, 1.1f);
	}


	void OnEnable()
	{
	}

	public override void Play(Color color)
	{
		if (!alphaTrans)
		{
			tkSpriteGlow.color = CibaColor.Alpha(color, tkSpriteGlow.color.a);
			// With coreWhiteFactor 0.6, the core color lies 60% of the way from the given color to
			// white.
			tkSpriteCore.color = CibaColor.Alpha(Color.Lerp(color, Color.white, coreWhiteFactor), tkSpriteCore.color.a);
		}
		else
		{
			tkSpriteGlow.color = CibaColor.Alpha(color, minGlowAlpha);
			tkSpriteCore.color = CibaColor.Alpha(Color.Lerp(color, Color.white, coreWhiteFactor), minCoreAlpha);
		}

		// With scaling off, minScale becomes 1 for good, so Starting grows to the captured scale
		// and holds it there.
		if (!scaleTrans)
			minScale = 1;
	}

	void Update()
	{
		if (Common.pause)
			return;

		if (m_State == State.Stopped)
			return;


		if (m_State == State.Starting)
		{
			m_Timer += Time.deltaTime;

			if (m_Timer > startDurationTime)
			{
				m_State = State.Doing;
				transform.localScale = _orignScale * minScale;

				_curScale = minScale;
				m_Timer = 0;
			}
			else
			{
				float scale = Mathf.Lerp(0, minScale, m_Timer / startDurationTime);

				transform.localScale = _orignScale * scale;
			}
		}
		else if (m_State == State.Doing)
		{
			// 尾焰伸缩
			m_Timer += Time.deltaTime;

			if (scaleTrans)
			{
				// factor climbs from 0 to 1 and falls back over each span of 2 × durationTime.
				float factor = Mathf.PingPong(m_Timer, durationTime) / durationTime;

				_curScale = Mathf.Lerp(minScale, maxScale, factor);

				transform.localScale = _orignScale * _curScale;
			}
		}
		else if (m_State == State.Stoping)
		{
			m_Timer += Time.deltaTime;

			if (m_Timer > stopDurationTime)
			{
				m_State = State.Stopped;

				gameObject.SetActive(false);
			}
			else
			{
				// Shrinks from _curScale, the last pulse value, so the stop starts without a jump.
				float scale = Mathf.Lerp(_curScale, 0, m_Timer / stopDurationTime);

				transform.localScale = _orignScale * scale;
			}
		}
	}

	public override void StopFlame()
	{
		if (m_State == State.Doing)
		{
			m_State = State.Stoping;
			m_Timer = 0;
		}
		else if (m_State == State.Starting)
		{
			m_State = State.Stopped;
			// A stop during Starting hides the flame at once, with no shrink.
			gameObject.SetActive(false);
			m_Timer = 0;
		}
	}

	public override void StartFlame()
	{
		if (m_State == State.Stopped)
		{
			// Activation is needed because a finished stop deactivates the object; the zero scale
			// lets Starting grow from nothing.
			transform.localScale = Vector3.zero;
			gameObject.SetActive(true);

			m_State = State.Starting;
			m_Timer = 0;
		}
		// 开火 尾焰的start信号被带火状态的stop信号顶死 需要重新开始signal
		else if (m_State == State.Stoping)
		{
			// Resuming from Stoping skips the grow-in and snaps back to minScale.
			m_State = State.Doing;
			transform.localScale = _orignScale * minScale;

			m_Timer = 0;
			gameObject.SetActive(true);
		}
	}

	public override void StartSprint(float duration)
	{
	}

	public override void StopSprint()
	{
	}
}
