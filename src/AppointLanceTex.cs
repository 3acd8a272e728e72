/*
 * Scrolls a lance's texture along its length. Creation reads the scroll speed and the world length
 * that one texture repeat covers, and each mesh update shifts the V offset and rewrites the four
 * corner UVs.
 */
using UnityEngine;

public class AppointLanceTex : AppointLance
{
    private float m_coreV = 0;

    float textureSpeed = 1f;
    float textureLength = 100f;

    public override void New(Model model, InfoBullet infoBullet, int faction)
    {
        base.New(model, infoBullet, faction);

        textureSpeed = model.infoModel.param.GetFloat("textureSpeed", textureSpeed);
        textureLength = model.infoModel.param.GetFloat("textureLength", textureLength);
    }

    protected override void _OnUpdateMesh(float growth, float length)
    {
        base._OnUpdateMesh(growth, length);
        // The offset moves backward each frame and wraps into [0,1), so a speed of 1 gives one
        // full cycle per second.
        m_coreV -= Time.deltaTime * textureSpeed;
        m_coreV = Mathf.Repeat(m_coreV, 1f);

        // This is the number of texture repeats along the beam. For example, length 250 with
        // textureLength 100 gives V = 2.5 tiles.
        float V = length / textureLength;

        m_UV[0] = new Vector2(0, m_coreV);
        m_UV[1] = new Vector2(1, m_coreV);
        m_UV[2] = new Vector2(0, V + m_coreV);
        m_UV[3] = new Vector2(1, V + m_coreV);
        _filter.mesh.uv = m_UV;
    }
}
