/*
 * Holds two copies of the same salvo pattern, one on WeaponNormal and one on WeaponNormalAA.
 * Neither aims at a target; each bullet flies along its fire point's own up direction. A lone fire
 * point fires at once. With several fire points, the shots go out in turn through delayed
 * coroutines spread over shootDuration. The barrel for each turn is taken from an array made by
 * CibaRandom.CreateDisorderNumberArray.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public class NormalShooterSalvoDisorder : WeaponNormal
{
    private float shootDuration = 0.1f;

    public override int attackCount
    {
        get
        {
            return _firePoints.Count;
        }
    }

    protected override void _LoadInfo(System.Xml.XmlElement infoNode)
    {
        base._LoadInfo(infoNode);
        shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
    }
    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;

        // The single-point branch fires immediately. It also keeps the spacing calculation below
        // from dividing by zero.
        if (_firePoints.Count == 1)
        {
            //不需要间隔
            VSAudioPlayer.Play(VSAudio.FireNormal, 1);
            Vector3 up = _firePoints[0].TransformVector(Vector3.up);
            BulletManager.CreateBullet(bulletType, up, _firePoints[0].position, _myUnit, attackInfoBuffed);
            if (firePointEffects[0] != null)
            {
                firePointEffects[0].Play();
            }
        }
        else if (_firePoints.Count > 1)
        {
            //需要时间间隔
            int[] arr = CibaRandom.CreateDisorderNumberArray(_firePoints.Count);
            // Shots are spread evenly across shootDuration. For example, 3 fire points with 0.1 s
            // give 0.05 s steps, so the delays are 0, 0.05 and 0.1 s.
            float time = shootDuration / (_firePoints.Count - 1);
            for (int i = 0; i < _firePoints.Count; i++)
            {
                // The delay comes from the loop position i, while the barrel comes from arr[i].
                // The timing therefore stays even, and only which barrel fires in each slot
                // varies.
                StartCoroutine(_FireSalvoOne(i * time, arr[i]));
            }
        }
        return true;
    }

    IEnumerator _FireSalvoOne(float time, int i)
    {
        yield return new WaitForSeconds(time);
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        // TransformVector turns the local up axis into world space, taking in the fire point's
        // scale as well as its rotation.
        Vector3 up = _firePoints[i].TransformVector(Vector3.up);
        BulletManager.CreateBullet(bulletType, up, _firePoints[i].position, _myUnit, attackInfoBuffed);
        if (firePointEffects[i] != null)
        {
            firePointEffects[i].Play();
        }
    }
}
/// <summary>
/// NormalShooterSalvoDisorderAA
/// 生成每个枪口以时间间隔区分
/// 顺序是 乱序
/// 时机集中连射 指数据为一次性发射
/// </summary>
public class NormalShooterSalvoDisorderAA :    WeaponNormalAA
{
    private float shootDuration = 0.1f;

    public override int attackCount
    {
        get
        {
            return _firePoints.Count;
        }
    }

    protected override void _LoadInfo(System.Xml.XmlElement infoNode)
    {
        base._LoadInfo(infoNode);
        shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
    }
    protected override bool FireImp()
    {
        if (_firePoints.Count == 0) return true;

        if (_firePoints.Count == 1)
        {
            //不需要间隔
            VSAudioPlayer.Play(VSAudio.FireNormal, 1);
            Vector3 up = _firePoints[0].TransformVector(Vector3.up);
            BulletManager.CreateBullet(bulletType, up, _firePoints[0].position, _myUnit, attackInfoBuffed);
            if (firePointEffects[0] != null)
            {
                firePointEffects[0].Play();
            }
        }
        else if (_firePoints.Count > 1)
        {
            //需要时间间隔
            int[] arr = CibaRandom.CreateDisorderNumberArray(_firePoints.Count);
            // This uses the same even spacing as the WeaponNormal version. For example, 4 points
            // over 0.1 s fire at 0, 0.033, 0.067 and 0.1 s.
            float time = shootDuration / (_firePoints.Count - 1);
            for (int i = 0; i < _firePoints.Count; i++)
            {
                StartCoroutine(_FireSalvoOne(i * time, arr[i]));
            }
        }
        return true;
    }

    IEnumerator _FireSalvoOne(float time, int i)
    {
        yield return new WaitForSeconds(time);
        VSAudioPlayer.Play(VSAudio.FireNormal, 1);
        Vector3 up = _firePoints[i].TransformVector(Vector3.up);
        BulletManager.CreateBullet(bulletType, up, _firePoints[i].position, _myUnit, attackInfoBuffed);
        if (firePointEffects[i] != null)
        {
            firePointEffects[i].Play();
        }
    }
}
