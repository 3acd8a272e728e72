/*
 * While isfire is set, each unpaused frame advances a timer and samples curveAlpha and curveScale
 * at the timer divided by duration. The alpha sample fades the glow and core sprites and the scale
 * sample scales the transform from its Awake-time size. Clearing isfire resets the timer and hides
 * both sprites.
 */
using UnityEngine;

public class FireGuildingEffect : MonoBehaviour
{
    public AnimationCurve curveAlpha;
    public AnimationCurve curveScale;

    private float m_Timer;
    [HideInInspector]
    public float duration;
    [HideInInspector]
    public bool isfire;
    private Vector3 orginScale;

	public SpriteRenderer glow;
	public SpriteRenderer core;

	private const float coreAlpha = 0.75f;
	private const float glowAlpha = 0.25f;

    void Awake()
    {
        orginScale = transform.localScale;
        isfire = false;
    }

    void Update()
    {
        if(Common.pause) return;
        
        if (isfire)
        {
            Play();
        }
        else
        {
            m_Timer = 0f;
			glow.enabled = false;
			core.enabled = false;
		}
    }

    public void Play()
    {
        m_Timer += Time.deltaTime;
		glow.enabled = true;
		core.enabled = true;

        // Normalised time, where 1 means duration has elapsed; for example, with duration 2, after
        // 1 second both curves are sampled at 0.5.
        float a = curveAlpha.Evaluate(m_Timer * (1f / duration));
        float s = curveScale.Evaluate(m_Timer * (1f / duration));

		glow.color = CibaColor.Alpha(glow.color, a * glowAlpha);
		core.color = CibaColor.Alpha(core.color, a * coreAlpha);

        transform.localScale = new Vector3(orginScale.x * s, orginScale.y * s, 1f);
    }
}
