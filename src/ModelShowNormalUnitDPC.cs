/*
 * Five firing patterns share the same inputs: the fire points, their effects, the buffed attack
 * info and bulletType. They differ in how one FireImp call becomes bullets. The two
 * MultiShooterTogether variants fire a fanned volley from every fire point, with shots either
 * evenly spaced or at random delays, run in coroutines. NormalShooterAA and its recoil variant
 * fire one aimed bullet per call and step through the barrels. The strafe variant fires every
 * barrel on each call while sweeping a shared angle back and forth. Spacing and cycling options
 * are read from the weapon's XML node in _LoadInfo.
 */
using System.Collections;
using UnityEngine;

public class MultiShooterTogether : WeaponNormal
{
    protected float shootPointAngleSpace = 0;
    protected float shootDuration = 0.2f;
    protected float shootPointSpace = 10;
    /// <summary>
    /// The reported count covers the whole volley: shots per fire point times the number of fire
    /// points. For example, 3 shots from 2 points gives 6.
    /// </summary>
    public override int attackCount
    {
        get
        {
            return _attackInfoBuffed.attackCount * _firePoints.Count;
        }
    }
    public override int attackCountChar
    {
        get
        {
            return _attackInfoBuffed.attackCountChar * _firePoints.Count;
        }
    }
    protected override void _LoadInfo(System.Xml.XmlElement infoNode)
    {
        base._LoadInfo(infoNode);
        shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
        shootPointSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointSpace", shootPointSpace);
        shootPointAngleSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointAngleSpace", shootPointAngleSpace);
    }

    protected override bool FireImp()
    {
        // With no fire points nothing is fired, but the call still reports success.
        if (_firePoints.Count == 0) return true;
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        //循环
        for (int firePointIdx = 0; firePointIdx < _firePoints.Count; firePointIdx++)
        {
            // Each fire point gets its own coroutine, so all points run their salvos at the same
            // time rather than one after another.
            StartCoroutine(_FireSalvoUniform(firePointIdx));
        }
        return true;
    }
    
    private IEnumerator _FireSalvoUniform(int firePointIdx)
    {
        int count = _attackInfoBuffed.attackCount;
        // Spreads count shots evenly over shootDuration. Example: 5 shots over 0.2s gives 0.05s
        // between shots. A single shot has no wait.
        float time = count > 1 ? shootDuration / (count - 1) : 0f;
        for (int i = 0; i < count; i++)
        {
            #region 两侧子弹左右偏移，计算发射点
            Vector3 dir = _firePoints[firePointIdx].up;
            if (shootPointAngleSpace > 0)
            {
                // Offsets are centred using integer division. With 3 shots, -3 / 2 is -1, so the
                // steps are -1, 0 and 1, each multiplied by shootPointAngleSpace degrees. When the
                // spacing is 0, every shot keeps the fire point's own direction.
                float angle = (-count / 2 + i) * shootPointAngleSpace;
                Quaternion q = Quaternion.AngleAxis(angle, Vector3.back);
                dir = q * dir;
                dir.Normalize();
            }
            // The same step also shifts the spawn point sideways along the weapon's right axis.
            // With shootPointSpace 10 and 3 shots, the bullets start at -10, 0 and +10.
            float space = (-count / 2 + i) * shootPointSpace;
            Vector3 pos = _firePoints[firePointIdx].position + this.transform.right * space;
            #endregion

            // Only the first fire point plays a sound per shot, so several points firing together
            // do not stack one sound each.
            if (firePointIdx == 0) VSAudioPlayer.Play(VSAudio.FireNormal, 1);
            BulletManager.CreateBullet(bulletType, dir, pos, _myUnit,attackInfoBuffed);

            if (firePointEffects[firePointIdx] != null)
            {
                firePointEffects[firePointIdx].Play();
            }
            yield return new WaitForSeconds(time);
        }
    }
}

public class MultiShooterTogetherRandom : WeaponNormal
{
    protected float shootPointAngleSpace = 0;
    protected float shootDuration = 0.2f;
    protected float shootPointSpace = 10;
    public override int attackCount
    {
        get
        {
            return _attackInfoBuffed.attackCount * _firePoints.Count;
        }
    }
    public override int attackCountChar
    {
        get
        {
            return _attackInfoBuffed.attackCountChar * _firePoints.Count;
        }
    }
    protected override void _LoadInfo(System.Xml.XmlElement infoNode)
    {
        base._LoadInfo(infoNode);
        shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
        shootPointSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointSpace", shootPointSpace);
        shootPointAngleSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointAngleSpace", shootPointAngleSpace);
    }

    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        //循环
        for (int firePointIdx = 0; firePointIdx < _firePoints.Count; firePointIdx++)
        {
            for (int cur = 0; cur < _attackInfoBuffed.attackCount; cur++)
            {
                // There is one coroutine per bullet, each with its own random delay. Shots
                // therefore land in random order within shootDuration instead of at even gaps.
                StartCoroutine(_FireRandom(firePointIdx, cur));
            }
        }
        return true;
    }
    IEnumerator _FireRandom(int firePointIdx, int cur)
    {
        // The delay is drawn between 0 and shootDuration separately for each bullet. The fan
        // position still comes from cur, so each bullet keeps its slot in the spread.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, shootDuration));

        int count = _attackInfoBuffed.attackCount;


        #region 两侧子弹左右偏移，计算发射点
        Vector3 dir = _firePoints[firePointIdx].up;
        if (shootPointAngleSpace > 0)
        {
            float angle = (-count / 2 + cur) * shootPointAngleSpace;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.back);
            dir = q * dir;
            dir.Normalize();
        }
        float space = (-count / 2 + cur) * shootPointSpace;
        Vector3 pos = _firePoints[firePointIdx].position + this.transform.right * space;
        #endregion

        if (firePointIdx == 0) VSAudioPlayer.Play(VSAudio.FireNormal, 1);

        BulletManager.CreateBullet(bulletType, dir, pos, _myUnit, attackInfoBuffed);
        if (firePointEffects[firePointIdx] != null)
        {
            firePointEffects[firePointIdx].Play();
        }
    }
    
}

public class NormalShooterAA : WeaponNormalAA
{
    protected int _curFireIdx = 0;
    protected int _curDir = 1;
    protected bool firePointPingPong = true;

    public override int attackCount
    {
        get
        {
            // Each call fires a single bullet from one barrel, so the reported count is 1 whatever
            // the number of fire points.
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
        // Re-enabling restarts the cycle at the first barrel, moving forward.
        this._curFireIdx = 0;
        this._curDir = 1;
    }
    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;
        // The shot aims straight at the locked target from the current barrel, so a locked target
        // must be set before FireImp runs.
        Vector3 dir = _attackInfoBuffed.targetLocked.position - _firePoints[_curFireIdx].transform.position;
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        BulletManager.CreateBullet(bulletType, dir, _firePoints[_curFireIdx].position, _myUnit, attackInfoBuffed);
 
        if (firePointEffects[_curFireIdx] != null)
        {
            firePointEffects[_curFireIdx].Play();
        }

        if (_firePoints.Count > 1)
        {
            _curFireIdx += _curDir;
            if (this.firePointPingPong)
            {
                // Ping-pong reverses at either end. Example: 3 barrels fire 0,1,2,1,0,1. Without
                // ping-pong the barrels fire in order and start again from barrel 0.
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

public class NormalShooterAARecoil : WeaponNormalAA
{
    protected int _curFireIdx = 0;
    protected int _curDir = 1;
    protected bool firePointPingPong = true;

    /// <summary>
    /// Holds the time of the previous shot. Starting at -1 makes the first shot count as coming
    /// after a long pause.
    /// </summary>
    protected float lastFireTime = -1;

    public override int attackCount
    {
        get
        {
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
        this._curFireIdx = 0;
        this._curDir = 1;
    }
    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;

        //后座力减少，当此次开枪的时间离上次射击时间过长，后座力就回弹
        bool isResetRecoil = true;
        // When the gap since the last shot exceeds four fire intervals, the shot flies straight.
        // For example, at fireRate 2 the threshold is 2 s: a shot 1 s after the last one gets the
        // random deflection, while a shot after a 3 s pause does not.
        if (Time.time - lastFireTime > 4.0f / this.attackInfoBuffed.fireRate)//4是一个和常规角色开枪的数量是一个隐含的常数
            isResetRecoil = false;
        lastFireTime = Time.time;

        Vector3 dir = _attackInfoBuffed.targetLocked.position - _firePoints[_curFireIdx].transform.position;
        // Zeroing z keeps the aim in the plane before any rotation about the view axis.
        dir.z = 0;
        if (isResetRecoil)
        {
            // Random.Range with two ints returns a whole number from -5 up to 4, so the deflection
            // is always a whole number of degrees.
            float z = UnityEngine.Random.Range(-5, 5);
            Quaternion q = Quaternion.AngleAxis(z, Vector3.back);
            dir = q * dir;
            dir.Normalize();
        }
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        BulletManager.CreateBullet(bulletType, dir, _firePoints[_curFireIdx].position, _myUnit, attackInfoBuffed);
        
        if (firePointEffects[_curFireIdx] != null)
        {
            firePointEffects[_curFireIdx].Play();
        }

        if (_firePoints.Count > 1)
        {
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

public class NormalShooterAAStrafe : WeaponNormalAA
{
    protected int _curFireIdx = 0;
    protected int _curDir = 1;

    /// <summary>
    /// Here shootPointSpace is the angle step in degrees between sweep positions, and
    /// shootPointCount is the number of positions in the sweep.
    /// </summary>
    protected float shootPointSpace = 3;
    protected int shootPointCount = 6;

    public override int attackCount
    {
        get
        {
            // Every fire point fires once per call, so the count equals the number of fire points.
            return _firePoints.Count;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Starting at the middle position makes the first volley fire at zero offset. With 6
        // positions the index is 3, and the angle is (-3 + 3) * 3 = 0.
        this._curFireIdx = this.shootPointCount / 2;
        this._curDir = 1;
    }

    protected override void _LoadInfo(System.Xml.XmlElement infoNode)
    {
        base._LoadInfo(infoNode);
        shootPointSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointSpace", shootPointSpace);
        shootPointCount = CibaXmlUtils.ReadAttrInt(infoNode, "shootPointCount", shootPointCount);
    }

    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;
        for (int i = 0; i < _firePoints.Count; i++)
        {
            Vector3 dir = _attackInfoBuffed.targetLocked.position - _firePoints[i].transform.position;
            dir.z = 0;
            VSAudioPlayer.Play(VSAudio.FireNormal, 1);
            #region 两侧子弹左右偏移，计算发射点
            // All fire points share the same angle within one call. With 6 positions and 3
            // degrees, the index sweeps 3, 4, 5, 4, 3, 2, 1, 0, 1 and so on, giving angles 0, 3,
            // 6, 3, 0, -3, -6, -9, -6.
            float angle = (-shootPointCount / 2 + _curFireIdx) * shootPointSpace;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.back);
            dir = q * dir;
            dir.Normalize();
            #endregion

            if (firePointEffects[i] != null)
            {
                firePointEffects[i].Play();                
            }

            BulletManager.CreateBullet(bulletType, dir, _firePoints[i].position, _myUnit, attackInfoBuffed);            
        }

        // The index moves once after the whole volley and reverses at 0 and at shootPointCount -
        // 1.
        _curFireIdx += _curDir;
        if (_curFireIdx <= 0 || _curFireIdx >= shootPointCount - 1)
        {
            _curDir = -_curDir;
        }

        return true;
    }
}
