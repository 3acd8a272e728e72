/*
 * Turns researched techs into global characteristics on groups of units. Init fills a static table
 * that maps each tech type to a target, either a defence type or a list of unit names, and to one
 * or two characteristic types. RunTechCharFunc looks a tech up in that table, multiplies its
 * values by the tech level and adds the resulting Characteristic objects to the matching lists in
 * the given GlobalChars. Init must run once before any RunTechCharFunc call, because while the
 * table is empty every call adds nothing.
 */
using System.Collections.Generic;

/// <summary>
/// Tech kinds grouped by the defence class they affect, plus common ones; a kind only has an effect
/// once Init gives it a table entry.
/// </summary>
public enum VSTechType
{
    LightAttackAdd             ,
    LightDefenceAdd            ,
    LightDodge                 ,
    LightSpeedUp               ,
                               
    MiddleAttackAdd            ,
    MiddleDefenceAdd           ,
    MiddleDefencePenetrate     ,
    MiddleCrit                 ,
    
    HeavyAttackAdd             ,
    HeavyDefenceAdd            ,
    HeavyHP                    ,
    HeavyShield                ,
    
    CommonBasePowerUp          ,
    CommonAntiDamageAdd        ,
}

/// <summary>
/// 科技是赋予单位的某个属性
/// 而你实际应用的时候肯定是赋予单位，所以用enum（这个函数表）来转给实际应用的时候
/// </summary>
public class VSTechFunc
{
    public static void RunTechCharFunc(VSTech tech, int techLevel, GlobalChars chars)
    {
        VSTechFuncDefine define;
        // A tech type with no entry in the table falls through and adds nothing to chars.
        bool exist = func.TryGetValue(tech.type, out define);
        if (exist)
        {
            // The value grows linearly with level: a tech value of 0.05 at level 3 gives 0.15, and
            // level 0 gives 0.
            float value = tech.value * techLevel;
            Characteristic ch = new Characteristic(
                TechCharProvider.inst,
                define.chars[0],
                value,
                CharScope.Global,
                TechCharProvider.Remark());
            // A target that is neither DefenceType nor Name leaves the characteristic built but
            // added nowhere.
            if (define.target == VSTechFuncTarget.DefenceType)
            {
                chars.GetDefenceTypeChars(define.defenceType).Add(ch);
            }
            else if (define.target == VSTechFuncTarget.Name)
            {
                // The same Characteristic object is added to every named list rather than a copy
                // per name; GetOrCreateUnitNameChars supplies a list for a name that has none yet.
                for (int i = 0; i < define.name.Length; i++)
                {
                    chars.GetOrCreateUnitNameChars(define.name[i]).Add(ch);
                }
            }


            // Only the first two characteristic types are read; the second uses value2 scaled by
            // the same level, so value2 0.1 at level 3 gives 0.3.
            if (define.chars.Length > 1)
            {
                float value2 = tech.value2 * techLevel;
                Characteristic ch2 = new Characteristic(
                    TechCharProvider.inst,
                    define.chars[1],
                    value2,
                    CharScope.Global,
                    TechCharProvider.Remark());
                if (define.target == VSTechFuncTarget.DefenceType)
                {
                    chars.GetDefenceTypeChars(define.defenceType).Add(ch2);
                }
                else if (define.target == VSTechFuncTarget.Name)
                {
                    for (int i = 0; i < define.name.Length; i++)
                    {
                        chars.GetOrCreateUnitNameChars(define.name[i]).Add(ch2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keyed by tech type; Dictionary.Add throws on a key already present, so Init can only succeed
    /// once.
    /// </summary>
    private static Dictionary<VSTechType, VSTechFuncDefine> func = new Dictionary<VSTechType, VSTechFuncDefine>();
    public static void Init()
    {
        func.Add(VSTechType.LightAttackAdd, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Light,
            chars = new CharType[] { CharType.WeaponAttackAddPerent }
        });
        func.Add(VSTechType.LightDefenceAdd, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Light,
            chars = new CharType[] { CharType.DefenceAddPercent }
        });
        func.Add(VSTechType.LightDodge, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Light,
            chars = new CharType[] { CharType.Dodge }
        });
        func.Add(VSTechType.LightSpeedUp, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Light,
            chars = new CharType[] { CharType.MoveSpeedAdd }
        });

        func.Add(VSTechType.MiddleAttackAdd, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Middle,
            chars = new CharType[] { CharType.WeaponAttackAddPerent }
        });
        func.Add(VSTechType.MiddleDefenceAdd, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Middle,
            chars = new CharType[] { CharType.DefenceAddPercent }
        });
        func.Add(VSTechType.MiddleDefencePenetrate, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Middle,
            chars = new CharType[] { CharType.WeaponDefencePenetrate }
        });
        // Two characteristics: crit probability takes the tech's value and crit attack takes its
        // value2.
        func.Add(VSTechType.MiddleCrit, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Middle,
            chars = new CharType[] { CharType.WeaponCritProbAdd, CharType.WeaponCritAttackAddPercent}
        });

        func.Add(VSTechType.HeavyAttackAdd, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Heavy,
            chars = new CharType[] { CharType.WeaponAttackAddPerent }
        });
        func.Add(VSTechType.HeavyDefenceAdd, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Heavy,
            chars = new CharType[] { CharType.DefenceAddPercent }
        });
        func.Add(VSTechType.HeavyHP, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.DefenceType,
            defenceType = DefenceType.Heavy,
            chars = new CharType[] { CharType.HpAddPercent}
        });
        func.Add(VSTechType.HeavyShield, new VSTechFuncDefine
        {
            defenceType = DefenceType.Heavy,
            chars = new CharType[] { CharType.ShieldHpAdd, CharType.ShieldDefenceAddPercent }
        });


        // Targets units by name rather than defence class, so each listed name gets an hp
        // characteristic from value and an attack characteristic from value2.
        func.Add(VSTechType.CommonBasePowerUp, new VSTechFuncDefine
        {
            target = VSTechFuncTarget.Name,
            name = new string[] { "Base", "Turret"},
            chars = new CharType[] { CharType.HpAddPercent, CharType.WeaponAttackAddPerent}
        });
    }
}
