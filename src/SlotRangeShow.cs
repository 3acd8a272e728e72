/*
 * Draws a slot's firing arc as a fan mesh and fades it in and out. Init builds the mesh once from
 * the slot's rotate and range and hides the renderer. Show fades the material up to the colour for
 * a filled or empty slot, Update keeps that colour in step with whether a part is plugged in, and
 * Hide fades the arc out or cuts it off. _startShow blocks repeated Show calls, and _inShow marks
 * a finished fade-in. SetUpdate(true) lets the tweens run while time scale is zero.
 */
using UnityEngine;
using Define;
using DG.Tweening;

public class SlotRangeShow : MonoBehaviour {
    /// <summary>
    /// color[0]插座有部件的颜色
    /// color[1]插座没部件的颜色
    /// </summary>
	public Color[] colors;

	public float length = 100;

	private Material m_Mat;
	private Slot _slot;

	private bool _inShow = false;
	private bool _startShow = false;

	public void Init(Slot slot) {
		MeshFilter mf = this.gameObject.GetComponent<MeshFilter>();
		MeshRenderer mr = this.gameObject.GetComponent<MeshRenderer>();
		mr.sortingLayerName = "UnderUnit";
		mr.sortingOrder = 1;


		// The renderer's own copy of the material, so fading one slot leaves the others unchanged.
		m_Mat = GetComponent<MeshRenderer>().material;
		Mesh msh = GetComponent<MeshFilter>().mesh;


		this._slot = slot;

		// Uses one fan segment per 1.5 units of range, truncated, and step then spreads the range
		// evenly. Example: range 90 gives 60 segments with step 1.5 and 62 vertices, the centre
		// plus 61 rim points.
		int point_count = (int)(slot.range / 1.5f);
		float step = slot.range / point_count;

		Vector3[] vertices = new Vector3[point_count + 2];

		vertices[0] = Vector3.zero;
		float length = this.length;

		float angle = slot.rotate - slot.range / 2;
		for (int i = 1; i < point_count + 2; ++i) {
			vertices[i] = CibaDir2D.AngleToDir(angle + (i - 1) * step) * length;
		}

		int[] trangles = new int[point_count * 3];
		for (int i = 0; i < point_count; ++i) {
			// Each triangle joins the centre to two neighbouring rim points, listed as centre,
			// next, previous; this order sets the winding.
			trangles[i * 3 + 0] = 0;
			trangles[i * 3 + 1] = i + 2;
			trangles[i * 3 + 2] = i + 1;
		}

		msh.vertices = vertices;
		msh.triangles = trangles;
		msh.RecalculateBounds();

		GetComponent<Renderer>().enabled = false;
	}

	void OnDestroy() {
		Destroy(m_Mat);
	}

	public void Show() {
		if (_startShow) return;
		_startShow = true;

		GetComponent<Renderer>().enabled = true;

		if (_slot.partPlugin != null) {
			m_Mat.color = CibaColor.Alpha(colors[0], 0);
			m_Mat.DOFade(colors[0].a, 0.25f).SetUpdate(true).OnComplete(() => { _inShow = true; });
		}else {
			m_Mat.color = CibaColor.Alpha(colors[1], 0);
			m_Mat.DOFade(colors[1].a, 0.25f).SetUpdate(true).OnComplete(() => { _inShow = true; });
		}
	}

	public void Update() {
		if (_inShow) {
			if (_slot.partPlugin != null) {
				m_Mat.color = colors[0];
			}else {
				m_Mat.color = colors[1];
			}
		}
	}

	public void Hide(bool fade) {
		if (fade) {
			if (!_inShow) return;
			_inShow = false;

			m_Mat.DOFade(0, 0.25f).OnComplete(() => {
				GetComponent<Renderer>().enabled = false;
				_startShow = false;
			}).SetUpdate(true);
		}else{
			GetComponent<Renderer>().enabled = false;
			_startShow = false;
			_inShow = false;
		}
	}
}
