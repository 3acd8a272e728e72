/*
 * Fires one unaimed bullet per call along the current fire point's up direction, then advances to
 * the next barrel. Depending on firePointPingPong, read from the weapon XML, the barrels either
 * bounce between the two ends or wrap back to the first.
 */
using UnityEngine;

public class NormalShooterNA : WeaponNormalNA
{
    protected int _curFireIdx = 0;
    protected int _curDir = 1;
    protected bool firePointPingPong = true;

    public override int attackCount
    {
        get
        {
            // One barrel fires per call, so the reported count is always 1.
            return 1;
        }
    }

    protected override void _LoadInfo(System.Xml.XmlElement infoNode)
    {
        base._LoadInfo(infoNode);
        this.firePointPingPong = CibaXmlUtils.ReadAttrBool(infoNode, "firePointPingPong", this.firePointPingPong);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Enabling resets the cycle to the first barrel, moving forward, so a re-enabled weapon
        // does not resume mid-sweep.
        this._curFireIdx = 0;
        this._curDir = 1;
    }


    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;
        // The direction comes only from the fire point's transform; no target is consulted.
        Vector3 dir = _firePoints[_curFireIdx].up;
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        BulletManager.CreateBullet(bulletType, dir, _firePoints[_curFireIdx].position, _myUnit, attackInfoBuffed);
        
        if (firePointEffects[_curFireIdx] != null)
        {
            firePointEffects[_curFireIdx].Play();
        }

        if (_firePoints.Count > 1)
        {
            // Same barrel cycling as the aimed shooter: ping-pong reverses at the ends, otherwise
            // the barrels fire in order and start again from barrel 0.
            _curFireIdx += _curDir;
            if (this.firePointPingPong)
            {
                if (_curFireIdx <= 0 || _curFireIdx >= _firePoints.Count - 1)
                {
                    _curDir = -_curDir;
                }
            }
            else if (this._curFireIdx >= _firePoints.Count)
            {
                this._curFireIdx = 0;
            }
        }
        return true;
    }
}
