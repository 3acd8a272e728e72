using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnim : MonoBehaviour {
	/// <summary>
	/// 动画名字唯一表示
	/// </summary>
	public string animName = string.Empty;

	/// <summary>
	/// 展示一帧的间隔时间
	/// </summary>
	public float intervalTime;

	/// <summary>
	/// 动画持续的时间
	/// </summary>
	public float durationTime = 0.5f;

	/// <summary>
	/// 是否自动播放
	/// </summary>
	public bool autoPlay;

	/// <summary>
	/// 动画图片，如果同时存在spriteSetPath，优先使用sprites
	/// </summary>
	public Sprite[] sprites;

	/// <summary>
	/// 动画图片资源路径
	/// </summary>
	public string spriteSetPath;

	public TransparentRamp transparentRamp;

	private SpriteRenderer _renderer;

	private Anim anim = new Anim();

	public void PlayAnim(int loopTimes = 1) {
		anim.Play(loopTimes, false, 0f);
	}

	public void StopAnim() {
		anim.Stop();
	}

    public bool IsPlay()
    {
        return anim.isPlay;
    }

	void Awake () {
		_renderer = GetComponent<SpriteRenderer>();

		// Sprites set in the Inspector win; the Resources path is read only when none are set.
		if (spriteSetPath != null) {
			if (sprites == null || sprites.Length == 0) {
				// 通过resource文件夹加载
				sprites = UnityEngine.Resources.LoadAll<Sprite>(spriteSetPath);
			}
		}

		// Runs in Awake, so the sprites must be ready before this point.
		anim.Init(sprites, durationTime, transparentRamp);
	}

	// Use this for initialization
	void Start () {
		// Loop count 0 is passed for auto play, where PlayAnim passes 1.
		if (autoPlay) {
			// 是否展示
			anim.Play(0, false, 0f);
		}
	}

	// Update is called once per frame
    void Update() {
		anim.OnUpdate(_renderer);
	}
}
