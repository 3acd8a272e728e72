/*
 * Aims a set of lance objects, one per fire point, at a locked target. Start creates and attaches
 * them, and FireImp turns each one toward the target and starts its attack. Update keeps the
 * attacking lances turned toward the target as it moves. The casting and target queries read the
 * lances' own state. StopFireImp and GetCurTarget index the lance list by fire point, so they rely
 * on Start having made one lance for each fire point.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanceShooterAA : WeaponDPCAA
{
    //最大可以3枪，大于3枪会影响美观度
    public List<AppointLance> m_MyLance = new List<AppointLance>();

    protected override void Start()
    {
        if (_bulletType == null || _bulletType == string.Empty)
        {
            _bulletType = "Lance";
        }
        // This is set before the lances are created, so each Init call receives this speed in its
        // attack info.
        this._attackInfo.bulletSpeed = 9999;
        if (_firePoints.Count > 0 && _myUnit != null)
        {
            for (int i = 0; i < _firePoints.Count; i++)
            {
                GameObject b = BulletManager.CreateUnmanaged(bulletType, _myUnit);
                AppointLance appLance = b.GetComponent<AppointLance>();
                appLance.transform.SetParent(_firePoints[i].transform);
                // Each lance sits one unit back along local z from its fire point and has no
                // rotation of its own.
                appLance.transform.localPosition = new Vector3(0, 0, -1);
                appLance.transform.localEulerAngles = Vector3.zero;
                appLance.Init(_myUnit, this._attackInfo);
                m_MyLance.Add(appLance);
            }

        }
        base.Start();
    }
    protected override bool IsCastingBreakOff()
    {
        // Casting counts as broken off only when no lance is still in attack; a single active
        // lance keeps it going.
        int totalIsAttackingCount = 0;
        for (int i = 0; i < m_MyLance.Count; i++)
        {
            if (m_MyLance[i].inAttack)
            {
                totalIsAttackingCount++;
            }
        }
        return totalIsAttackingCount == 0;
    }
    protected override void Update()
    {
        base.Update();
        // Steering happens only while the locked target exists and is valid. Lances that are not
        // in attack are left as they are.
        if (attackInfoBuffed.targetLocked != null 
            && attackInfoBuffed.targetLocked.isValid)
        {
            for (int i = 0; i < m_MyLance.Count; i++)
            {
                if (m_MyLance[i].inAttack)
                {
                    Vector3 dir = _attackInfoBuffed.targetLocked.position - m_MyLance[i].transform.position;
                    // Zeroing z keeps the aim in the XY plane, so setting transform.up turns the
                    // lance only around the view axis.
                    dir.z = 0;
                    m_MyLance[i].transform.up = dir;
                }
            }
        }
        
    }

    protected override bool FireImp()
    {
        // Reports a shot if at least one lance accepted the attack. The effect and the sound play
        // once for each lance that did.
        bool result = false;
        if (this.attackInfoBuffed.targetLocked != null && attackInfoBuffed.targetLocked.isValid)
        {
            for (int i = 0; i < m_MyLance.Count; i++)
            {
                Vector3 dir = _attackInfoBuffed.targetLocked.position - m_MyLance[i].transform.position;
                dir.z = 0;
                m_MyLance[i].transform.up = dir;
                if (m_MyLance[i].Attack(attackInfoBuffed.targetLocked, attackInfoBuffed))
                {
                    if (firePointEffects[i] != null)
                    {
                        firePointEffects[i].Play();
                    }
                    VSAudioPlayer.Play(VSAudio.FireLance, 1);
                    result = true;
                }

            }
        }
        return result;
    }
    protected override void StopFireImp()
    {
        for (int i = 0; i < _firePoints.Count; i++)
        {
            m_MyLance[i].EndAttack();
        }
    }
    protected override Unit GetCurTarget()
    {
        //找到所有的激光，还在释放状态的目标，大多数将就是一个目标，如果不是，优先选择第一个
        for (int i = 0; i < _firePoints.Count; i++)
        {
            if (m_MyLance[i].target != null)
            {
                return m_MyLance[i].target;
            }
        }
        return null;
    }
}
