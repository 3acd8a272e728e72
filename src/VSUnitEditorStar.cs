/*
 * Background star sprite that starts at a random angle, spins clockwise at 1 degree per second and
 * pulses its alpha.
 */
using System;
using UnityEngine;

internal class VSUnitEditorStar : MonoBehaviour
{
	public float colorAMax = 1f;
	public float colorAMin = 0;
	private const float rotateSpeed = 1f;

	public SpriteRenderer sprite;

	// Use this for initialization
	private void Start()
	{
		transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));

		sprite = GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	private void Update()
	{
		transform.Rotate(new Vector3(0, 0, -1 * rotateSpeed * UnityEngine.Time.deltaTime));

		float localMaxColorA = 1.5f;
		// PingPong over 4 seconds scaled by 1.5 gives a from 0 to 1.5, and Lerp clamps it at 1.
		// Alpha therefore rises from 0.2 to 0.5 over about 2.67 seconds, holds at 0.5 while a is
		// above 1, then falls back.
		var a = Mathf.PingPong(Time.time, 4) / 4 * localMaxColorA;
		var localMinColorA = Mathf.Lerp(0.2f, 0.5f, a);

		sprite.color = CibaColor.Alpha(sprite.color, localMinColorA);
	}
}
