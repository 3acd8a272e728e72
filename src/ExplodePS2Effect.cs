/*
 * A one-shot explosion. Play tints every child OneTimePS with the given colour when
 * useFactionColor is set, shakes the battle camera when shakeLevel is above zero, and starts the
 * root ParticleSystem. Update then checks every 0.1 seconds and calls Free once that system is no
 * longer alive.
 */
using UnityEngine;

/// <summary>
/// 播放完毕销毁
/// </summary>
public class ExplodePS2Effect : Effect
{
    public int shakeLevel;		// 0=不抖动 大于0=抖动
	public bool useFactionColor = true;	// 使用阵营颜色
    public bool showScreenGlow;

	private ParticleSystem _psMain;
    private OneTimePS[] _ps;

	private bool startPlay = false;		// 播放标识
	private float timer = 0.1f;

    void Awake()
    {
        _ps = GetComponentsInChildren<OneTimePS>();
		_psMain = GetComponent<ParticleSystem> ();
    }

	public override void Play(Color color)
	{
		if (useFactionColor)
		{
			// 设置ps阵营颜色
			for (int i = 0; i < _ps.Length; i++)
			{
				_ps[i].SetColor(color);
			}
		}

		if (shakeLevel > 0)
		{
			BattleCamera.Shake();
		}

		_psMain.Play ();

		startPlay = true;
	}

	void Update()
	{
		timer -= Time.deltaTime;
		if (timer > 0) return;
		timer = 0.1f;

		if (startPlay && !_psMain.IsAlive())
		{
			Free ();
			startPlay = false;
		}
	}
}
