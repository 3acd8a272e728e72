/*
 * Animates a two-sprite flame through four states. StartFlame activates the object and grows the
 * core from zero to minScale over half a second. The flame then pulses between minScale and
 * maxScale, and also between the alpha limits if alphaTrans is set. StopFlame shrinks it from its
 * current scale to zero over half a second and then deactivates it. Play only sets colours and
 * starting alpha on the per-instance materials made in Awake, and Update does nothing while
 * Common.pause is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Flame2Effect : FlameEffectBase
{
    public SpriteRenderer spriteCore;
    public SpriteRenderer spriteGlow;

    private Material coreMaterial;
    private Material glowMaterial;

    private Vector2 _orignScale;
    private float _orignGlowScale;
	
	public bool scaleTrans = true;
	public Vector2 minScale = new Vector2(1f, 1f);
	public Vector2 maxScale = new Vector2(1.2f, 1.2f);

	public bool alphaTrans;
	public float minCoreAlpha = 0.3f;
	public float maxCoreAlpha = 0.75f;
	public float minGlowAlpha = 0.2f;
	public float maxGlowAlpha = 0.3f;

	public float coreWhiteFactor = 0.6f;		// core与另一种颜色的混合
	public float coreLightFactor = 1.0f;		// core高亮

	private const float startDurationTime = 0.5f;
	private float durationTime;

	private const float stopDurationTime = 0.5f;

	private enum State
	{
		Starting,
		Stoping,
		Doing,
		Stopped
	}

	private State m_State = State.Stopped;
	private float m_Timer;
	private Vector2 _curScale;

	public Color color;

    void Awake()
    {
        // Each instance gets its own materials so that setting _Alpha and _Glow does not change
        // other flames; OnDestroy destroys them.
        coreMaterial = new Material(Shader.Find("SpaceFx/Fx"));
        glowMaterial = new Material(Shader.Find("SpaceFx/Fx"));
        spriteCore.material = coreMaterial;
        spriteGlow.material = glowMaterial;
        _orignScale = spriteCore.transform.localScale;
        _orignGlowScale = spriteGlow.transform.localScale.x;
		
        m_State = State.Stopped;

		// A per-instance half-period between 0.4 and 0.6 seconds for the pulse, so flames created
		// together drift out of step.
		durationTime = Random.Range(0.4f, 0.6f);
    }

    void OnDestroy()
    {
        Destroy(coreMaterial);
        Destroy(glowMaterial);
    }
	
	public override void Play(Color color)
	{
		spriteGlow.color = CibaColor.Alpha(color, 1f);
		// The core colour is blended toward white by coreWhiteFactor; with 0.6, pure red becomes
		// (1, 0.6, 0.6). Visible alpha comes from the material _Alpha, not from the sprite colour.
		spriteCore.color = CibaColor.Alpha(Color.Lerp(color, Color.white, coreWhiteFactor), 1f);
		coreMaterial.SetFloat ("_Alpha", minCoreAlpha);
		glowMaterial.SetFloat ("_Alpha", minGlowAlpha);
		coreMaterial.SetFloat ("_Glow", coreLightFactor);

		// Without scaleTrans the core holds minScale while pulsing, so this permanently forces
		// minScale to the original size.
		if (!scaleTrans)
		{
			minScale = new Vector2 (1f, 1f);
		}
	}

    void Update()
    {
        if(Common.pause) return;
        
        if (m_State == State.Stopped)
        {
			return;
		}
		else if (m_State == State.Starting)
		{
			m_Timer += Time.deltaTime;
			if (m_Timer > startDurationTime)
			{
				m_State = State.Doing;

				spriteCore.transform.localScale = _orignScale * minScale;
				_curScale = minScale;
				m_Timer = 0f;
			}
			else
			{
				// For example, 0.25 s into the 0.5 s start, the core is at half of minScale.
				Vector2 a = Vector2.Lerp(Vector2.zero, minScale, m_Timer / startDurationTime);

				spriteCore.transform.localScale = _orignScale * a;
			}
		}
		else if (m_State == State.Doing)
        {
			m_Timer += Time.deltaTime;
			if (scaleTrans)
			{
                // PingPong takes t from 0 to 1 and back over twice durationTime; with durationTime
                // 0.5, at 0.75 s t is 0.5.
                float t = Mathf.PingPong(m_Timer, durationTime) / durationTime;
				
				// Lerp.0~n
                _curScale = Vector2.Lerp(minScale, maxScale, t);

                spriteCore.transform.localScale = _orignScale * _curScale;
			}

			if (alphaTrans)
			{
                float t = Mathf.PingPong(m_Timer, durationTime) / durationTime;

				// Alpha.0~n
				float a = Mathf.Lerp (minCoreAlpha, maxCoreAlpha, t);
				coreMaterial.SetFloat ("_Alpha", a);
                a = Mathf.Lerp(minGlowAlpha, maxGlowAlpha, t);
                glowMaterial.SetFloat("_Alpha", a);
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
				Vector2 t = Vector2.Lerp(_curScale, Vector2.zero, m_Timer / stopDurationTime);

				spriteCore.transform.localScale = _orignScale * t;
			}
		}
    }

    public override void Shutdown()
    {
        StopFlame();
    }

    public override void StopFlame()
    {
		// Stopping during the grow phase hides the flame at once without shrinking; calls while
		// already Stopped or Stoping do nothing.
		if (m_State == State.Doing)
        {
			m_State = State.Stoping;
			m_Timer = 0f;
		}
		else if (m_State == State.Starting)
        {
			m_State = State.Stopped;
			gameObject.SetActive(false);
			m_Timer = 0f;
		}
    }

    public override void StartFlame()
    {
		if (m_State == State.Stopped)
        {
			spriteCore.transform.localScale = Vector3.zero;
            gameObject.SetActive(true);
			m_State = State.Starting;
			m_Timer = 0f;
		}
		else if (m_State == State.Stoping)
        {
			// Restarting while shrinking jumps straight back to pulsing at minScale and skips the
			// grow phase.
			m_State = State.Doing;
			spriteCore.transform.localScale = _orignScale * minScale;
			m_Timer = 0f;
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
