/*
 * Relays calls to two sets of child components. Awake collects them once: SpriteColor lights,
 * which Play and Stop show, hide or recolour, and SpriteDrone drones, which the SetColor and
 * SetDuration methods forward to one by one. Every method loops over these arrays, so Awake must
 * run first.
 */
using UnityEngine;

/// <summary>
/// 奇美拉的块状效果
/// </summary>
public class Drone2Effect : Effect 
{
    SpriteColor[] lights;
    SpriteDrone[] drones;

    void Awake()
    {
        // Children that are inactive when Awake runs are not collected, and the arrays are never
        // refreshed, so later children are ignored.
        lights = GetComponentsInChildren<SpriteColor>();
        drones = GetComponentsInChildren<SpriteDrone>();
    }

    public void SetColorFast(Color color)
    {
		for (int i = 0; i < drones.Length; i++)
		{
			drones[i].SetColorFast (color);
		}
    }
	public void SetColorSlow(Color color)
	{
		for (int i = 0; i < drones.Length; i++)
		{
			drones[i].SetColorSlow (color);
		}
	}

	public void SetDurationFast()
	{
		for (int i = 0; i < drones.Length; i++)
		{
			drones[i].SetDurationFast ();
		}
	}
	public void SetDurationNormal()
	{
		for (int i = 0; i < drones.Length; i++)
		{
			drones[i].SetDurationNormal ();
		}
	}
	public void SetDurationSlow()
	{
		for (int i = 0; i < drones.Length; i++)
		{
			drones[i].SetDurationSlow ();
		}
	}

    public override void Play(Color color)
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].SetColor(color);
        }
    }

    public override void Stop()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].Hide();
        }
    }

	public override void Play()
	{
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].Show();
		}
	}
}
