/*
 * Scrolls two UV sets along a link mesh in opposite directions, the second 1.5 times as fast and
 * mirrored across the width, so two texture layers cross while the link updates. How often the
 * texture repeats follows the link's length.
 */
using UnityEngine;
using DG.Tweening;

public class MedicLinkTexCross : MedicLink
{
	float textureSpeed = 1;
	float textureLength = 100;

	private float m_coreV1;
	private float m_coreV2;

	public Vector2[] m_UV2;

	public override void New(Model model, InfoBullet infoBullet, int faction)
	{
		base.New(model, infoBullet, faction);

		textureSpeed = model.infoModel.param.GetFloat("textureSpeed", textureSpeed);
		textureLength = model.infoModel.param.GetFloat("textureLength", textureLength);

		m_UV2 = new Vector2[4];

		_filter.mesh.uv2 = m_UV2;
	}

	protected override void _OnUpdateMesh(float growth, float length)
	{
		base._OnUpdateMesh(growth, length);

		m_coreV1 += Time.deltaTime * textureSpeed;
		m_coreV2 -= Time.deltaTime * textureSpeed * 1.5f;
		// Repeat keeps both offsets in [0, 1), so they do not grow without end as time passes.
		m_coreV1 = Mathf.Repeat(m_coreV1, 1);
		m_coreV2 = Mathf.Repeat(m_coreV2, 1);

		// With length 250 and textureLength 100, factor is 2.5, so the texture repeats 2.5 times
		// between the vertex pairs.
		var factor = length / textureLength;

		m_UV[0] = new Vector2(0, m_coreV1);
		m_UV[1] = new Vector2(1, m_coreV1);
		m_UV[2] = new Vector2(0, factor + m_coreV1);
		m_UV[3] = new Vector2(1, factor + m_coreV1);

		_filter.mesh.uv = m_UV;

		m_UV2[0] = new Vector2(1, m_coreV2);
		m_UV2[1] = new Vector2(0, m_coreV2);
		m_UV2[2] = new Vector2(1, factor + m_coreV2);
		m_UV2[3] = new Vector2(0, factor + m_coreV2);

		_filter.mesh.uv2 = m_UV2;
	}
}
