/*
 * Plays one ParticleSystem, shaking the battle camera first when shakeLevel is above zero. Update
 * polls it every 0.1 seconds and calls Free once it has finished.
 */
using UnityEngine;

/// <summary>
/// 播放完毕销毁
/// </summary>
public class ExplodePSEffect : Effect
{
    public int shakeLevel;		// 0=不抖动 大于0=抖动
    public bool showScreenGlow;

	private bool startPlay = false;		// 播放标识

	private ParticleSystem _ps;

	private float timer = 0.1f;

    void Awake()
    {
		_ps = GetComponent<ParticleSystem>();
    }

	public override void Play(Color color)
	{
		if (shakeLevel > 0)
		{
			BattleCamera.Shake();
		}

		_ps.Play ();

		startPlay = true;
	}

	void Update()
	{
		timer -= Time.deltaTime;
		if (timer > 0) return;
		timer = 0.1f;

		if (startPlay && !_ps.IsAlive())
		{
			Free ();
			startPlay = false;
		}
	}
}
