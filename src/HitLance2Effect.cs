/*
 * Passes Play, Stop, color and on-duration to every SpriteGlowOnOff on this object or its
 * children, found once in Awake; Play(Color) recolors but does not play.
 */
using UnityEngine;

public class HitLance2Effect : Effect
{
	private SpriteGlowOnOff[] glows;

	void Awake()
	{
		glows = GetComponentsInChildren<SpriteGlowOnOff>();
	}

	public void SetTime(float onDuration)
	{
		for (int i = 0; i < glows.Length; ++i)
		{
			glows[i].onDuration = onDuration;
		}
	}

	public override void Stop()
	{
		for (int i = 0; i < glows.Length; ++i)
		{
			glows[i].Stop();
		}
	}

	public override void Play()
	{
		for (int i = 0; i < glows.Length; ++i)
		{
			glows[i].Play();
		}
	}

	public override void Play(Color color)
	{
		for (int i = 0; i < glows.Length; ++i)
		{
			glows[i].SetColor(color);
		}
    }
}
