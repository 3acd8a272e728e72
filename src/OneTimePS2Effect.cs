/*
 * Optionally recolors the child OneTimePS systems, plays the main particle system, then checks
 * every 0.1 s and calls Free once that system is no longer alive.
 */
using UnityEngine;

public class OneTimePS2Effect : Effect
{
	ParticleSystem _psMain;
	OneTimePS[] _ps;
	bool startPlay;

	public bool useFactionColor = true;

	float timer = 0.1f;

	void Awake()
	{
		_psMain = GetComponent<ParticleSystem>();
		_ps = GetComponentsInChildren<OneTimePS>();
	}

	public override void Play(Color color)
	{
		if (useFactionColor)
		{
			for (int i = 0; i < _ps.Length; i++)
			{
				_ps[i].SetColor(color);
			}
		}
		_psMain.Play();
		startPlay = true;
	}


	void Update()
	{
		timer -= Time.deltaTime;
		if (timer > 0)
			return;
	
		timer = 0.1f;
		// startPlay keeps Free from running before the first Play and from running twice for one
		// play.
		if (startPlay && (!_psMain.IsAlive()))
		{
			Free();
			startPlay = false;
		}
	}
}
