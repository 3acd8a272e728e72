/*
 * Passes FlameEffectBase flame events to one FlameGlowShift and to optional glow and halo
 * FlameGlow parts. Starting thrust or back plays each glow once; stopping, returning from back or
 * shutting down calls their Stop. Play only tints the parts, and only when useFactionColor is set;
 * it starts nothing. flame must be assigned, while glow and halo may be left null.
 */
using UnityEngine;

public class FlameGlowShiftEffect : FlameEffectBase
{
	public FlameGlowShift flame;
	public FlameGlow glow;
	public FlameGlow halo;
	public bool useFactionColor;

	void Awake()
	{
	}

	public override void Play(Color color)
	{
		if (useFactionColor)
		{
			flame.SetColor(color);
			if (glow != null)
				glow.SetColor(color);
			if (halo != null)
				halo.SetColor(color);
		}
	}

	public override void StopFlame()
	{
		flame.Idle();
		if (glow != null)
			glow.Stop();
		if (halo != null)
			halo.Stop();
	}

	public override void StartFlame()
	{
		flame.Thrust();
		if (glow != null)
			glow.PlayOneTime();
		if (halo != null)
			halo.PlayOneTime();
	}

	public override void StartSprint(float duration)
	{
		flame.StartSprint();
		if (glow != null)
			glow.StartSprint();
		if (halo != null)
			halo.StartSprint();
	}

	public override void StopSprint()
	{
		flame.StopSprint();
		if (glow != null)
			glow.StopSprint();
		if (halo != null)
			halo.StopSprint();
	}

	public override void StartBack()
	{
		flame.Back();
		if (glow != null)
			glow.PlayOneTime();
		if (halo != null)
			halo.PlayOneTime();
	}

	public override void StopBack()
	{
		flame.Idle();
		if (glow != null)
			glow.Stop();
		if (halo != null)
			halo.Stop();
	}

	public override void Shutdown()
	{
		flame.Shutdown();
		if (glow != null)
			glow.Stop();
		if (halo != null)
			halo.Stop();
	}
}
