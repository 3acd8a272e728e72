/*
 * Tints the sprite with a given colour blended toward white by whiteLerpWhenUseFactionColor,
 * keeping the renderer's current alpha. With useFactionColor off, SetColor does nothing; Hide and
 * Show toggle the renderer.
 */
using UnityEngine;

public class SpriteColor : MonoBehaviour {
	/// <summary>
	/// 是否使用faction指定颜色
	/// </summary>
	public bool useFactionColor = true;

	public float whiteLerpWhenUseFactionColor;

	protected SpriteRenderer _renderer;
	protected Color _color;

    protected virtual void Awake() {
		_renderer = GetComponent<SpriteRenderer>();
    }

	public virtual void SetColor(Color color) {
		if (useFactionColor) {
			_color = _renderer.color = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), _renderer.color.a);
		}
	}

	public virtual void Hide() {
		_renderer.enabled = false;
	}

	public virtual void Show() {
		_renderer.enabled = true;
	}
}
