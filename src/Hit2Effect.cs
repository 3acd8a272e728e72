/*
 * Plays one-shot core and glow sprites and a sound, then after a 0.1 s wait checks every unpaused
 * frame and calls Free once neither sprite is still playing.
 */
using UnityEngine;

public class Hit2Effect : Effect
{
	public SpriteGlowOneTime core;
	public SpriteGlowOneTime glow;

	public bool useFactionColor;
	public VSAudio audioType;

	private float m_Timer = 0.1f;

	public void Awake()
	{
	}

	public override void Play(Color color)
	{
		if (useFactionColor)
		{
			core.SetColor(color);
			glow.SetColor(color);
		}

		core.Play();
		glow.Play();

        VSAudioPlayer.Play(audioType, 1f);

        m_Timer = 0.1f;
	}


	void Update()
	{
		if (Common.pause)
			return;

		m_Timer -= Time.deltaTime;

		if (m_Timer <= 0)
		{
			if (!core.inPlay && !glow.inPlay)
			{
				Free();
			}
		}
	}

}
