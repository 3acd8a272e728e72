/// <summary>
/// Characteristic kinds. The ranges carry meaning (see CharAppliable): below 1000 main frame, 1000
/// to 1999 weapons (1800 to 1899 only Continue or Cooldown weapons, above 1900 only DPC weapons),
/// 2000 shields, 3000 armour, 10000 to 10099 skills, 10100 to 10999 a named skill, above 11000
/// global. WeaponAntiMini to WeaponAntiHeavy stay consecutive from 1701.
/// </summary>
public enum CharType
{
    HpAdd = 1,
    HpAddPercent = 2,
    DefenceAdd = 3,
    DefenceAddPercent = 4,
    Dodge = 5,
    PowerSupplyAdd = 6,
    MoveSpeedAdd = 7,
    ResistanceKinetic = 11,
    ResistanceEnergy = 12,
    ResistanceExplosive = 13,
    ResistanceParticle = 14,
    ResistanceQuantum = 15,

    WeaponAttackAdd = 1001,
    WeaponAttackAddPerent = 1002,
    WeaponCritProbAdd = 1003,
    WeaponCritAttackAddPercent = 1004,
    WeaponDefencePenetrate = 1005,
    WeaponAntiAllHull = 1700,
    WeaponAntiMini = 1701,
    WeaponAntiLight = 1702,
    WeaponAntiMiddle = 1703,
    WeaponAntiHeavy = 1704,
    WeaponAntiSuper = 1705,
    WeaponAntiBuilding = 1706,
    WeaponAntiShield = 1707,
    WeaponAntiArmor = 1708,

    ShieldHpAdd = 2001,
    ShieldHpAddPercent = 2002,
    ShieldDefenceAdd = 2003,
    ShieldDefenceAddPercent = 2004,
    ShieldRpsAdd = 2005,
    ShieldResistanceKinetic = 2011,
    ShieldResistanceEnergy = 2012,
    ShieldResistanceExplosive = 2013,
    ShieldResistanceParticle = 2014,
    ShieldResistanceQuantum = 2015,

    ArmorAdd = 3001,
    ArmorHpAdd = 3002,
    ArmorResistanceKinetic = 3011,
    ArmorResistanceEnergy = 3012,
    ArmorResistanceExplosive = 3013,
    ArmorResistanceParticle = 3014,
    ArmorResistanceQuantum = 3015,

    SkillLevelAdd = 10001,
    SkillSpecifiedLevelAdd = 10101,
    CommonLevelAdd = 11001,
}
