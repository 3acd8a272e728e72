/*
 * A flame weapon that drives a single flamer object, built once, rather than spawning a bullet per
 * shot. Start attaches the flamer to the first fire point. Firing and stopping are forwarded to
 * it. Buff changes recolor it, and the super and normal switches retune the buffed attack numbers
 * it fires with.
 */
using UnityEngine;
public class FlameShooterSuperAR : WeaponDPCAR
{   
    [HideInInspector]
    public RangeFlamer m_MyFlamer;

    protected override void Start()
    {
        if (_bulletType == null || _bulletType == string.Empty)
        {
            _bulletType = "Flamer";
        }
        // The flamer is built only when there is at least one fire point and an owning unit;
        // otherwise m_MyFlamer stays null.
        if (_firePoints.Count > 0 && _myUnit)
        {
            GameObject b = BulletManager.CreateUnmanaged(bulletType, _myUnit);
            if (b)
            {
                m_MyFlamer = b.GetComponent<RangeFlamer>();
                m_MyFlamer.transform.SetParent(_firePoints[0]);
                m_MyFlamer.transform.localPosition = Vector3.zero;
                m_MyFlamer.transform.localEulerAngles = Vector3.zero;
                m_MyFlamer.Init(_myUnit);
            }
        }
        base.Start();
    }

    protected override void OnBuffChange()
    {
        base.OnBuffChange();
        // A buff named BossRestoreHp turns the flame red. Without it, the flame takes the main
        // color of the unit's faction.
        if (_myUnit.buffList.Get("BossRestoreHp") != null)
        {
            m_MyFlamer.SetColor(Color.red);
        }
        else
        {
            m_MyFlamer.SetColor(Common.factions[_myUnit.faction].mainColor);
        }

    }

    /// <summary>
    /// 提升
    /// </summary>
    public void ChangeSuperFlame()
    {
        this.m_MyFlamer.ChangeFlame();
        // The boost is computed from the unbuffed attack, so calling this twice does not stack.
        // For example, an attack of 45 becomes (int)67.5 = 67.
        this.attackInfoBuffed.attack = (int)(_attackInfo.attack * 1.5);
        this.attackInfoBuffed.attackArc = 120.0f;

    }
    public void ChangeNormalFlame()
    {
        this.m_MyFlamer.ReChangeFlame();
        this.attackInfoBuffed.attack = _attackInfo.attack;
        this.attackInfoBuffed.attackArc = 60.0f;
    }
    protected override bool IsCastingBreakOff()
    {
        // Casting counts as broken off as soon as the flamer reports it is no longer attacking.
        return !this.m_MyFlamer.IsAttacking();
    }
    protected override bool FireImp()
    {
        m_MyFlamer.Attack(attackInfoBuffed);
        return true;
    }
    protected override void StopFireImp()
    {
        m_MyFlamer.EndAttack();
    }
    protected override Unit GetCurTarget()
    {
        // There is no tracked target to report; returns null.
        return null;
    }

}
