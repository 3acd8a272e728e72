/*
 * Draws an engine flame as a quad mesh whose top edge sits at the object's origin, with vertex
 * alpha fading to zero along its length, and drives its shader through four target states. Idle,
 * Thrust, Back and Shutdown are kept as three progress values from 0 to 1, each measured away from
 * idle. A state change kills this object's tweens, tweens the first other nonzero progress back to
 * 0 over a time proportional to it, then tweens the target's progress to 1 after that delay.
 * Update scrolls the texture every frame, whatever the state. It also runs in edit mode.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class FlameGlowShift : MonoBehaviour
{
	const float intoShutdownDuration = 0.25f;

	public float width = 128;
	public float length = 100;
	enum State
	{
		Thrust,
		Back,
		Idle,
		Shutdown,
	}

	public Color glowColor;
	public Color flameColor;

	public float intoThrustDuration = 2;
	public float thrustScale = 3f;
	public float thrustGlowBrightnetss = 1.2f;
	public float thrustFlameBrightnetss = 0.5f;

	public float intoIdleDuration = 2;
	public float idleScale = 1f;
	public float idleFlameBrightnetss = 1.2f;
	public float idleGlowBrightnetss = 0.5f;

	public float intoBackDuration = 2;
	public float backScale = 1;
	public float backFlameBrightnetss = 1.2f;
	public float backGlowBrightnetss = 0.5f;

	protected Material _material;

	float _progressThrust;
	float _progressBack;
	float _progressShutdown;
	/// <summary>
	/// Starts at Idle, so a first Idle() call does nothing.
	/// </summary>
	State destState;

	public void SetColor(Color factionColor)
	{
		// The flame tint lies halfway between white and the given color; both colors keep their
		// own alpha.
		flameColor = CibaColor.Alpha(Color.Lerp(Color.white, factionColor, 0.5f), flameColor.a);
		glowColor = CibaColor.Alpha(factionColor, glowColor.a);

		_material.SetColor("_ColorFlame", flameColor);
		_material.SetColor("_ColorGlow", glowColor);
	}

	void Init()
	{
		var filter = gameObject.GetComponent<MeshFilter>();
		var renderer = gameObject.GetComponent<MeshRenderer>();
		renderer.sortingLayerName = "Effect";
		renderer.sortingOrder = -5;

		// MeshFilter.mesh and renderer.material hand back per-object instances, so the geometry
		// and colors set here leave shared assets alone.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// Vertices 0 and 1 form the top edge at y 0, and 2 and 3 the bottom at y -length; these
		// two triangles cover the quad. With width 128, x runs from -64 to 64.
		int[] tri = new int[] { 0, 1, 2, 1, 3, 2 };
		// Top vertices are opaque and bottom ones transparent, so the flame fades out toward its
		// tail.
		Color[] colors = new Color[] { new Color(1, 1, 1, 1), new Color(1, 1, 1, 1),
			new Color(1, 1, 1, 0), new Color(1, 1, 1, 0) };
		Vector3[] verts = new Vector3[] { new Vector3(-width / 2, 0, 0), new Vector3(width / 2, 0, 0),
			new Vector3(-width / 2, -length), new Vector3(width / 2, -length) };
		Vector2[] uvs = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
		mesh.vertices = verts;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = tri;

		_material = renderer.material;
		_material.SetColor("_ColorFlame", flameColor);
		_material.SetColor("_ColorGlow", glowColor);
	}

	void Awake()
	{
		Init();

		destState = State.Idle;

		_progressThrust = 0;
		_progressBack = 0;
		_progressBack = 0;
		// Only the y scale stretches the flame; the glow's texture count follows it at scale / 3,
		// so idleScale 1 gives about 0.33.
		transform.localScale = new Vector3(1, idleScale, 1);
		_material.SetFloat("_TexGlowVCount", idleScale / 3);
	}

	void OnDisable()
	{
		DOTween.Kill(this);
	}

	void UpdateToBack(float f)
	{
		_progressBack = f;
		var scale = Mathf.Lerp(idleScale, backScale, f);
		transform.localScale = new Vector3(1, scale, 1);
		_material.SetFloat("_TexGlowVCount", scale / 3);

		var flameBrightness = Mathf.Lerp(idleFlameBrightnetss, backFlameBrightnetss, f);
		_material.SetFloat("_BrightnessFlame", flameBrightness);
		var glowBrightness = Mathf.Lerp(idleGlowBrightnetss, backGlowBrightnetss, f);
		_material.SetFloat("_BrightnessGlow", glowBrightness);
	}

	void UpdateToShutdown(float f)
	{
		_progressShutdown = f;
		// Shutdown leaves the scale alone and only dims both brightness values toward 0.
		_material.SetFloat("_TexGlowVCount", 1);

		var flameBrightness = Mathf.Lerp(idleFlameBrightnetss, 0, f);
		_material.SetFloat("_BrightnessFlame", flameBrightness);
		var glowBrightness = Mathf.Lerp(idleGlowBrightnetss, 0, f);
		_material.SetFloat("_BrightnessGlow", glowBrightness);
	}

	void UpdateToThrust(float f)
	{
		_progressThrust = f;
		var scale = Mathf.Lerp(idleScale, thrustScale, f);
		transform.localScale = new Vector3(1, scale, 1);
		_material.SetFloat("_TexGlowVCount", scale / 3);

		var flameBrightness = Mathf.Lerp(idleFlameBrightnetss, thrustFlameBrightnetss, f);
		_material.SetFloat("_BrightnessFlame", flameBrightness);
		var glowBrightness = Mathf.Lerp(idleGlowBrightnetss, thrustGlowBrightnetss, f);
		_material.SetFloat("_BrightnessGlow", glowBrightness);
	}

	public void Idle()
	{
		if (destState == State.Idle)
			return;

		destState = State.Idle;
		DOTween.Kill(this);

		if (_progressBack > 0)
		{
			// The time back scales with progress: with _progressBack 0.5 and intoIdleDuration 2,
			// the return takes 1 s.
			var dura = _progressBack * intoIdleDuration;
			DOVirtual.Float(_progressBack, 0, dura, UpdateToBack).SetId(this);
		}
		else if (_progressThrust > 0)
		{
			var dura = _progressThrust * intoIdleDuration;
			DOVirtual.Float(_progressThrust, 0, dura, UpdateToThrust).SetId(this);
		}
		else if (_progressShutdown > 0)
		{
			var dura = _progressShutdown * intoIdleDuration;
			// Shutdown holds the glow count at 1, so idle's count comes back once it is undone.
			DOVirtual.Float(_progressShutdown, 0, dura, UpdateToShutdown)
				.SetId(this)
				.OnComplete(() => _material.SetFloat("_TexGlowVCount", idleScale / 3));
		}

	}

	public void Thrust()
	{
		if (destState == State.Thrust)
			return;

		destState = State.Thrust;
		DOTween.Kill(this);

		float lastDura = 0;
		if (_progressBack > 0)
		{
			lastDura = _progressBack * intoIdleDuration;
			DOVirtual.Float(_progressBack, 0, lastDura, UpdateToBack).SetId(this);
		}
		else if (_progressShutdown > 0)
		{
			lastDura = _progressShutdown * intoIdleDuration;
			DOVirtual.Float(_progressShutdown, 0, lastDura, UpdateToShutdown).SetId(this);
		}



		// The remaining distance sets the time: with _progressThrust 0.25 and intoThrustDuration
		// 2, it takes 1.5 s. OutBack overshoots, so progress passes 1 for a moment and the flame
		// stretches past thrustScale.
		var dura = (1 - _progressThrust) * intoThrustDuration;
		// The delay equals the unwind tween's length, so the two never write the shader together.
		DOVirtual.Float(_progressThrust, 1, dura, UpdateToThrust)
			.SetId(this)
			.SetDelay(lastDura)
			.SetEase(Ease.OutBack);
	}

	public void Back()
	{
		if (destState == State.Back)
			return;

		destState = State.Back;
		DOTween.Kill(this);

		float lastDura = 0;
		if (_progressThrust > 0)
		{
			lastDura = _progressThrust * intoIdleDuration;
			DOVirtual.Float(_progressThrust, 0, lastDura, UpdateToThrust).SetId(this);
		}
		else if (_progressShutdown > 0)
		{
			lastDura = _progressShutdown * intoIdleDuration;
			DOVirtual.Float(_progressShutdown, 0, lastDura, UpdateToShutdown).SetId(this);
		}

		var dura = (1 - _progressBack) * intoBackDuration;

		DOVirtual.Float(_progressBack, 1, dura, UpdateToBack)
			.SetId(this)
			.SetDelay(lastDura);
	}

	public void Shutdown()
	{
		if (destState == State.Shutdown)
			return;

		destState = State.Shutdown;
		DOTween.Kill(this);

		float lastDura = 0;
		if (_progressThrust > 0)
		{
			lastDura = _progressThrust * intoIdleDuration;
			DOVirtual.Float(_progressThrust, 0, lastDura, UpdateToThrust).SetId(this);
		}
		else if (_progressBack > 0)
		{
			lastDura = _progressBack * intoIdleDuration;
			DOVirtual.Float(_progressBack, 0, lastDura, UpdateToBack).SetId(this);
		}

		// Uses the fixed 0.25 s rather than a field, e.g. 0.125 s from half-way.
		var dura = (1 - _progressShutdown) * intoShutdownDuration;

		DOVirtual.Float(_progressShutdown, 1, dura, UpdateToShutdown)
			.SetId(this)
			.SetDelay(lastDura);
	}

	/// <summary>
	/// FlameGlowShiftEffect calls these sprint hooks; they do nothing here.
	/// </summary>
	public void StartSprint()
	{
	}

	public void StopSprint()
	{
	}

	void Update()
	{
		if (Common.pause)
			return;

		// animFactor runs 0 to 1 and back every 1.2 s, and offsetY wraps from 0 to 1 each second.
		var animFactor = Mathf.PingPong(Time.time, 0.6f) / 0.6f;
		var offsetY = Mathf.Repeat(Time.time, 1);

		_material.SetFloat("_TexAnimFactor", animFactor);
		_material.SetFloat("_TexGlowVShift", offsetY);
	}

}
