/*
 * Sets a particle system's start color to the given color, pulled toward white by
 * whiteLerpWhenUseFactionColor when that is above 0, and keeps the start color's existing alpha.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class OneTimePS : MonoBehaviour 
{
	[HideInInspector]
	public ParticleSystem ps;
	public float whiteLerpWhenUseFactionColor;

	void Awake()
	{
		ps = GetComponent<ParticleSystem>();
	}

	public void SetColor(Color color)
	{
		var main = ps.main;
		var startColor = main.startColor;

		if (whiteLerpWhenUseFactionColor > 0)
			startColor.color = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), startColor.color.a);
		else 
			startColor.color = CibaColor.Alpha(color, startColor.color.a);

		// startColor is a struct copy, so the change takes effect only once it is assigned back to
		// the main module.
		main.startColor = startColor;
	}
}
