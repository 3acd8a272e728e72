using System.Xml;
using UnityEngine;

/// <summary>
/// A weapon's or skill's attack: its damage and kind, its timing and its shots. AttackOn deals one
/// hit: the target may dodge; a raised shield takes it first, otherwise the hull. The damage grows
/// by the weapon's bonus against the defence type, shrinks by the target's resistance to the
/// damage kind, and then loses the target's defence.
/// </summary>
public class AttackInfo
{
    public int attack;
    public DamageType damageType = DamageType.Normal;
    public DamageMode damageMode;
    public AntiList antiList = new AntiList();

    /// <summary>
    /// Shots a second, for weapons that fire in turn.
    /// </summary>
    public float fireRate = 1f;
    public float fireDistance;
    public int attackCount = 1;
    public int attackCountChar;

    /// <summary>
    /// The arc, in degrees, that a weapon hits or looks for targets in.
    /// </summary>
    public float attackArc = 30f;
    public float cooldown;
    public float duration;

    /// <summary>
    /// Seconds between the hits of a lasting attack.
    /// </summary>
    public float dsc = 0.2f;
    public float aoeRadius;
    public string aoeEffect = string.Empty;
    public float bulletSpeed;
    public float bulletDistance;
    public float bulletRotateSpeed;

    public Unit targetLocked;

    public Vector2 positionDest;

    public float damage
    {
        get { return attack; }
    }

    public AttackInfo Copy()
    {
        AttackInfo info = (AttackInfo)MemberwiseClone();
        info.antiList = antiList.Copy();
        return info;
    }

    /// <summary>
    /// Reads a weapon's attack at the part's level and star.
    /// </summary>
    public void Load(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part)
    {
        _Load(e_base, e_levelup, e_starup, part != null ? part.level : 1, part != null ? part.star : 0);
        if (part != null)
        {
            attack += part.charList.GetCharGainInt(CharType.WeaponAttackAdd);
            attack += (int)(attack * part.charList.GetCharGainFloat(CharType.WeaponAttackAddPerent) / 100f);
        }
    }

    /// <summary>
    /// Reads a skill's attack at its level and star, its damage kind and the bonus that kind gives
    /// against each defence, with what the characteristics add to the skill.
    /// </summary>
    public void LoadSkill(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part, int level, int star, SkillAttrCharGain attrCharGain)
    {
        _Load(e_base, e_levelup, e_starup, level, star);
        damageType = CibaXmlUtils.ReadAttrEnum<DamageType>(e_base, "damageType", damageType);
        antiList.LoadBase(damageType);
        antiList.Apply();
        if (attrCharGain != null)
        {
            attack += attrCharGain.GetAttrGainInt("attack", attack);
        }
    }

    void _Load(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, int level, int star)
    {
        attack = (int)(CibaXmlUtils.ReadAttrInt(e_base, "attack", 0) + (level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "attack", 0)
            + star * CibaXmlUtils.ReadAttrFloat(e_starup, "attack", 0));
        fireRate = CibaXmlUtils.ReadAttrFloat(e_base, "fireRate", fireRate);
        fireDistance = CibaXmlUtils.ReadAttrFloat(e_base, "fireDistance", fireDistance);
        attackCount = CibaXmlUtils.ReadAttrInt(e_base, "attackCount", attackCount);
        attackArc = CibaXmlUtils.ReadAttrFloat(e_base, "attackArc", attackArc);
        cooldown = CibaXmlUtils.ReadAttrFloat(e_base, "cooldown", cooldown);
        duration = CibaXmlUtils.ReadAttrFloat(e_base, "duration", duration);
        dsc = CibaXmlUtils.ReadAttrFloat(e_base, "dsc", dsc);
        aoeRadius = CibaXmlUtils.ReadAttrFloat(e_base, "aoeRadius", aoeRadius);
        aoeEffect = CibaXmlUtils.ReadAttrStr(e_base, "aoeEffect", aoeEffect);
        bulletSpeed = CibaXmlUtils.ReadAttrFloat(e_base, "bulletSpeed", bulletSpeed);
        bulletDistance = CibaXmlUtils.ReadAttrFloat(e_base, "bulletDistance", fireDistance);
        bulletRotateSpeed = CibaXmlUtils.ReadAttrFloat(e_base, "bulletRotateSpeed", bulletRotateSpeed);
    }

    /// <summary>
    /// The damage left after the bonus against the defence slot, the resistance and the defence.
    /// </summary>
    public int CalcDamage(int defenceSlot, float resistance, int targetDefence)
    {
        float d = attack * (1f + antiList[defenceSlot] / 100f) * (1f - resistance / 100f);
        return Mathf.Max(0, Mathf.RoundToInt(d) - targetDefence);
    }

    public void AttackOn(TargetPick pick, Vector3 pos, Unit fromUnit, string hitEffect, int faction)
    {
        if (!pick)
        {
            return;
        }
        Unit target = pick.GetOwnUnit();
        pick.ToShield();
        EffectManager.CreateHitEffect(hitEffect, faction, pick.point);
        if (fromUnit != null)
        {
            fromUnit.buffList.OnAttackOn(pick, null);
        }

        if (Random.Range(0f, 100f) < target.dodge * DodgeProbScale.Get(damageType))
        {
            return;
        }

        if (pick.shield != null)
        {
            Shield shield = pick.shield;
            int real = Mathf.Min(shield.curHp, CalcDamage(6, shield.resistanceList[damageType], shield.defence));
            shield.Damage(real);
            return;
        }

        int hullDamage = Mathf.Min(target.curHp, CalcDamage((int)target.defenceType, target.resistanceList[damageType], target.defence + target.defenceBuffAdd));
        target.OnDamage(hullDamage, fromUnit);
        if (fromUnit != null)
        {
            fromUnit.buffList.OnDamageOn(target, null, hullDamage);
        }
    }
}
