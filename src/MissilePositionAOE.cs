/*
 * Spawns, moves and pools projectiles, and holds the resistance, penetration and stat-modifier
 * data that combat reads. BulletManager builds each projectile from InfoBullet data: it creates a
 * model, attaches the controller component named in that data, and keeps a reuse pool keyed by
 * bullet name plus faction. Free returns an object to that pool by its GameObject name. Both
 * missile classes end by calling CreateAOE and then Free, and MissileSecondary also fires child
 * bullets through CreateBullet. ResistanceListInfo and AntiList keep base and characteristic
 * arrays that are loaded separately and summed into a live array, so their Load calls must come
 * before Apply. Characteristic values, their rounding and the range rules deciding where they
 * apply make up the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 飞到某一个指定的坐标，到达后触发aoe
/// 这个弹体可以是个隐形的，但是位置信息不知道对外暴露的什么样，特意设置个弹体来实现吧
/// </summary>
public class MissilePositionAOE : Missile {

    /// <summary>
    /// Builds the missile, then switches off its 2D collider if it has one, so this projectile
    /// never registers contacts and only ends by range, by arrival or through the m_DestroySelf
    /// flag.
    /// </summary>
    public override void New(Model model, InfoBullet infoBullet, int faction)
    {
        base.New(model, infoBullet, faction);

        if (GetComponent<Collider2D>() !=null)
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.Init(p, dir, fromUnit, playerId, info);

        // The range budget is the base distance jittered by ±0.5%, so a distance of 100 gives 99.5
        // to 100.5. Update spends it step by step, which caps the flight even if the target point
        // is never reached.
        m_LeftDistance = distance*Random.Range(0.995f,1.005f);
    }

    /// <summary>
    /// Detonates where the missile stands now: the AOE named by aoeEffect is spawned with the same
    /// AttackInfo, owner, faction and player, and then the object goes back to the pool. The order
    /// matters because Free moves the object to Const.FAR_AWAY; freeing first would place the AOE
    /// there. A null or empty aoeEffect makes CreateAOE return null, so only the free happens.
    /// </summary>
    protected override void _SelfDestory()
    {
        //触发aoe
        BulletManager.CreateAOE(
            m_AttackInfo.aoeEffect,
            transform.position,
            m_AttackInfo,
            m_myUnit,
            m_Faction,
            m_PlayerId
            );

        //销毁自己
        BulletManager.Free(gameObject);
    }

    /// <summary>
    /// Does nothing. Contacts never end this missile, and its collider is already disabled in New.
    /// </summary>
    protected void OnCollisionEnter2D(Collision2D coll)
    {
    }
    
    private void Update()
    {
        // While the game is paused the missile neither moves nor spends range.
        if (Common.pause)
            return;
        
        //自身消亡
        if(m_DestroySelf)
        {
            // m_DestroySelf is checked before range and arrival, so a flagged missile detonates
            // wherever it is.
            _SelfDestory();
            return;
        }

        //剩余距离已经小于0了，消亡
        if (m_LeftDistance < 0)
        {
            // The range ran out before arrival, so the detonation happens short of the target
            // point.
            _SelfDestory();
            return;
        }

        // Vector from here to the target point in 2D; z plays no part in the arrival test.
        Vector2 dir = m_AttackInfo.positionDest - (Vector2)transform.position;

        // Step length for this frame. The local name hides the member distance that Init reads.
        float distance = speed * Time.deltaTime;

        //差不多已经到达指定位置了
        if (dir.sqrMagnitude < 1f)
        {
            // A squared length under 1 means closer than one world unit; for example, 0.6 away
            // gives 0.36, so the missile detonates without taking a final step.
            _SelfDestory();
            return;
        }

        //移动
        m_LeftDistance -= distance;
        // Range is charged for the full step even when MoveTowards clamps it to the remaining gap,
        // so the missile never passes positionDest. The sprite's up axis turns toward the target,
        // and m_Direction keeps the same vector.
        transform.up = m_Direction = dir;
        transform.position = Vector2.MoveTowards(transform.position, m_AttackInfo.positionDest, distance).Z(transform.position.z);
    }
}

//====================================================================================================================================
public class MissileSecondary : Missile {

    /* 二次爆炸，子弹碰撞或到达距离0时爆炸，先对原来的AttackInfo的aoeEffect造成aoe，
     * 再喷射[attackCount]个bullet，分别具有[speed2,attackDistance2,attack2scale]，名字为[flyerTypeName]。
     * 新子弹的发射者是原来的，子弹信息都是复制出来的新信息，距离带有随机。
     * */

    [HideInInspector]
    public float speed2;

    /// <summary>
    /// Multiplier on the parent's attack for each child. The result is truncated to int, so attack
    /// 100 with 0.35 gives 35.
    /// </summary>
    [HideInInspector] 
    public float attack2scale;

    /// <summary>
    /// Bullet name passed to CreateBullet for every child; a null or empty name spawns no children,
    /// because CreateBullet returns null.
    /// </summary>
    [HideInInspector] 
    public string flyerTypeName;

    /// <summary>
    /// Base range for the children, scaled per child by a random factor from 0.8 to 1.2.
    /// </summary>
    [HideInInspector] 
    public float attackDistance2;

    /// <summary>
    /// Number of children, spread evenly around a full circle; zero or less fires none, because the
    /// loop never runs.
    /// </summary>
    [HideInInspector] 
    public int attackCount;

    /// <summary>
    /// Explodes in two stages at the current position: first the parent's own aoeEffect, then
    /// attackCount child bullets fired outward. With attackCount 4 the separation is 90°, so the
    /// children leave at 0°, 90°, 180° and 270° through CibaDir2D.AngleToDir. The object is freed
    /// last, for the same reason as in MissilePositionAOE.
    /// </summary>
    protected override void _SelfDestory() {
        //先给一个基础的爆炸，原AttackInfo.aoeEffect
        BulletManager.CreateAOE(
            m_AttackInfo.aoeEffect,
            transform.position,
            m_AttackInfo,
            m_myUnit,
            m_Faction,
            m_PlayerId
            );

        //计算角度
        float sepetateAngle = 360f / attackCount;

        //开始触发爆炸了
        for (int i = 0; i < attackCount; i++) {
            //为每一个bullet指定专用的AttackInfo
            AttackInfo newAttackInfo = m_AttackInfo.Copy();
            // Each child works on the object returned by m_AttackInfo.Copy(), with its speed,
            // attack and range overwritten there.
            newAttackInfo.bulletSpeed = speed2;
            newAttackInfo.attack = (int)(newAttackInfo.attack * attack2scale);
            // Range varies per child; with attackDistance2 of 10 each child flies between 8 and
            // 12.
            newAttackInfo.bulletDistance = attackDistance2 * Random.Range(0.8f, 1.2f);

            // The owner is m_myUnit, so CreateBullet takes each child's faction and player from
            // that unit, which therefore must not be null.
            BulletManager.CreateBullet(
                flyerTypeName,
                CibaDir2D.AngleToDir(sepetateAngle * i),
                transform.position,
                m_myUnit,
                newAttackInfo);
        }
        
        //销毁自己
        BulletManager.Free(gameObject);
    }

    /// <summary>
    /// Sets m_DestroySelf on the first contact and ignores later ones. This handler only sets the
    /// flag and does not run _SelfDestory itself.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D coll) {
        if (m_DestroySelf)
            return;

        m_DestroySelf = true;
    }
}

//====================================================================================================================================
class DodgeProbScale
{
    //能量武器命中伤害概率系数
    const float dodgeScaleOnEnergyDamage = 0.75f;

    /// <summary>
    /// Returns 0.75 when the damage type has bit 10 or bit 11 set (either one is enough) and 1
    /// otherwise; a type with only bit 10 set yields 0.75.
    /// </summary>
    public static float Get(DamageType type)
    {
        if ((type & (DamageType)((1 << 10) | (1 << 11))) != 0)
            return dodgeScaleOnEnergyDamage;

        return 1.0f;
    }
}
//====================================================================================================================================

/// <summary>
/// 单位抗性
/// 按　动能、能量、爆炸、粒子、n维
/// </summary>
public class ResistanceList
{
    /// <summary>
    /// Live resistances, one slot per damage family in the order the indexer reads them.
    /// ResistanceListInfo.Apply fills them, clamped to 0–100.
    /// </summary>
    public float[] resistanceList = new float[5]; //[动能、能量、爆炸、粒子、n维]
	
	// 按伤害类型取对应抗性 [动能、能量、爆炸、粒子、n维]
	public float this[DamageType type] {
		// Flags are tested in a fixed order and the first match wins, so a type with both Kinetic
		// and Explosive set reads slot 0 only. A type with none of the five flags gets 0.
		get {
			if ((type & DamageType.Kinetic) != 0) {
				return this.resistanceList [0];
			} else if ((type & DamageType.Energy) != 0) {
				return this.resistanceList [1];
			} else if ((type & DamageType.Explosive) != 0) {
				return this.resistanceList [2];
			} else if ((type & DamageType.Particle) != 0) {
				return this.resistanceList [3];
			} else if ((type & DamageType.Quantum) != 0) {
				return this.resistanceList [4];
			}
			return 0f;
		}
	} 
}

/// <summary>
/// Source data for a ResistanceList. Base values come from XML plus level scaling, and bonuses come
/// from the part's characteristics. They stay in separate arrays: Apply sums them, and ToInfoText
/// shows the bonus on its own.
/// </summary>
public class ResistanceListInfo
{
	/// <summary>
	/// Rounds to two decimals for display, so 12.3456 prints as 12.35.
	/// </summary>
	string F2 (float v)
	{
		return string.Format ("{0}", System.Math.Round (v, 2));
	}

    public float[] resistanceListBase = new float[5]; //[动能、能量、爆炸、粒子、n维]
    public float[] resistanceListChar = new float[5]; //[动能、能量、爆炸、粒子、n维]
    /// <summary>
    /// Fixed at 5, the slot count of both arrays.
    /// </summary>
    public int Length
    {
        get
        {
            return 5;
        }
    }


    /// <summary>
    /// Builds one tooltip line for slot i, or returns null when base plus bonus is at most 0.0001,
    /// so zero resistances are skipped. i must be 0–4, since the arrays are indexed before the
    /// switch. For example, base 20 and bonus 5 give the localized name, a space, 25% and a green
    /// (+5%); a zero or negative bonus adds no bracket. The total is printed with plain ToString,
    /// and only the bonus goes through F2.
    /// </summary>
    public string ToInfoText(int i)
    {
        if (resistanceListBase[i] + resistanceListChar[i] <= 0.0001f)
            return null;

        string tip = string.Empty;
        switch (i)
        {
            case 0:
			tip = CibaLocalization.Get("Resistance", "Kinetic");
                break;
            case 1:
			tip = CibaLocalization.Get("Resistance", "Energy");
                break;
            case 2:
			tip = CibaLocalization.Get("Resistance", "Explosive");
                break;
            case 3:
			tip = CibaLocalization.Get("Resistance", "Particle");
                break;
            case 4:
			tip = CibaLocalization.Get("Resistance", "Quantum");
                break;
        }

        string value = (resistanceListBase[i] + resistanceListChar[i]).ToString() + "%" +
                (resistanceListChar[i] > 0
                    ?
                    string.Format("<color=#00ff00ff>(+{0}%)</color>", this.F2(resistanceListChar[i]))
                    : string.Empty);

        return tip + " " + value;
    }

    /// <summary>
    /// The base and characteristic parts are summed and then clamped to 0–100.
    /// </summary>
    public void Apply(ResistanceList l)
    {
        // Overwrites every slot of the target by summing base and bonus and then clamping: base 80
        // with bonus 30 gives 100, and base -10 with bonus 0 gives 0.
        for (int i = 0; i < this.resistanceListChar.Length; i++)
        {
            l.resistanceList[i] = this.resistanceListBase[i] + this.resistanceListChar[i];

            if (l.resistanceList[i] > 100)
            {
                l.resistanceList[i] = 100;
            }
            if (l.resistanceList[i] < 0)
            {
                l.resistanceList[i] = 0;
            }
        }
    }

	// 舰体 护盾 护甲 3部件共用一个函数 读取.
    public void Add(ResistanceListInfo other)
    {
        // Sums only the base values of other into this one; the resistanceListChar arrays of both
        // objects are left as they are.
        for (int i = 0; i < this.resistanceListBase.Length; i++)
        {
            this.resistanceListBase[i] += other.resistanceListBase[i];
        }
    }

    /// <summary>
    /// Overwrites the five base values from e_base attributes, with 0 passed as the default. Only
    /// when both e_levelup and part are given does it add (level - 1) times the per-level value,
    /// truncated to int per slot. For example, level 3 with a per-level value of 2.5 adds (int)(2 ×
    /// 2.5) = 5, and level 1 adds nothing. Because the base is assigned rather than added, this
    /// runs before any Add.
    /// </summary>
    public void LoadUnit(System.Xml.XmlElement e_base, System.Xml.XmlElement e_levelup, System.Xml.XmlElement e_starup, Part part)
    {
        //基础
        this.resistanceListBase[0] = CibaXmlUtils.ReadAttrFloat(e_base, "resistanceKinetic", 0);
        this.resistanceListBase[1] = CibaXmlUtils.ReadAttrFloat(e_base, "resistanceEnergy", 0);
        this.resistanceListBase[2] = CibaXmlUtils.ReadAttrFloat(e_base, "resistanceExplosive", 0);
        this.resistanceListBase[3] = CibaXmlUtils.ReadAttrFloat(e_base, "resistanceParticle", 0);
        this.resistanceListBase[4] = CibaXmlUtils.ReadAttrFloat(e_base, "resistanceQuantum", 0);

        if (e_levelup != null && part != null)
        {
            //等级提升
            this.resistanceListBase[0] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "resistanceKinetic", 0));
            this.resistanceListBase[1] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "resistanceEnergy", 0));
            this.resistanceListBase[2] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "resistanceExplosive", 0));
            this.resistanceListBase[3] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "resistanceParticle", 0));
            this.resistanceListBase[4] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "resistanceQuantum", 0));
        }
    }

    /// <summary>
    /// Same scheme as LoadUnit, reading the attribute names that start with shield.
    /// </summary>
    public void LoadShield(System.Xml.XmlElement e_base, System.Xml.XmlElement e_levelup, System.Xml.XmlElement e_starup, Part part)
    {
        //基础
        this.resistanceListBase[0] = CibaXmlUtils.ReadAttrFloat(e_base, "shieldResistanceKinetic", 0);
        this.resistanceListBase[1] = CibaXmlUtils.ReadAttrFloat(e_base, "shieldResistanceEnergy", 0);
        this.resistanceListBase[2] = CibaXmlUtils.ReadAttrFloat(e_base, "shieldResistanceExplosive", 0);
        this.resistanceListBase[3] = CibaXmlUtils.ReadAttrFloat(e_base, "shieldResistanceParticle", 0);
        this.resistanceListBase[4] = CibaXmlUtils.ReadAttrFloat(e_base, "shieldResistanceQuantum", 0);

        if (e_levelup != null && part != null)
        {
            //等级提升
            this.resistanceListBase[0] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldResistanceKinetic", 0));
            this.resistanceListBase[1] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldResistanceEnergy", 0));
            this.resistanceListBase[2] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldResistanceExplosive", 0));
            this.resistanceListBase[3] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldResistanceParticle", 0));
            this.resistanceListBase[4] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "shieldResistanceQuantum", 0));
        }
    }

    /// <summary>
    /// Same scheme again with the names starting with Armor; XML attribute names are
    /// case-sensitive, so the capital A must match.
    /// </summary>
    public void LoadArmor(System.Xml.XmlElement e_base, System.Xml.XmlElement e_levelup, System.Xml.XmlElement e_starup, Part part)
    {
        //基础
        this.resistanceListBase[0] = CibaXmlUtils.ReadAttrFloat(e_base, "ArmorResistanceKinetic", 0);
        this.resistanceListBase[1] = CibaXmlUtils.ReadAttrFloat(e_base, "ArmorResistanceEnergy", 0);
        this.resistanceListBase[2] = CibaXmlUtils.ReadAttrFloat(e_base, "ArmorResistanceExplosive", 0);
        this.resistanceListBase[3] = CibaXmlUtils.ReadAttrFloat(e_base, "ArmorResistanceParticle", 0);
        this.resistanceListBase[4] = CibaXmlUtils.ReadAttrFloat(e_base, "ArmorResistanceQuantum", 0);

        if (e_levelup != null && part != null)
        {
            //等级提升
            this.resistanceListBase[0] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "ArmorResistanceKinetic", 0));
            this.resistanceListBase[1] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "ArmorResistanceEnergy", 0));
            this.resistanceListBase[2] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "ArmorResistanceExplosive", 0));
            this.resistanceListBase[3] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "ArmorResistanceParticle", 0));
            this.resistanceListBase[4] += (int)((part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "ArmorResistanceQuantum", 0));
        }
    }

    /// <summary>
    /// Fills the bonus slots from the part's characteristic gains. A null part leaves the previous
    /// bonus values in place.
    /// </summary>
    public void LoadCharUnit(Part part)
    {
        if (part != null)
        {
            resistanceListChar[0] = part.charList.GetCharGainFloat(CharType.ResistanceKinetic);
            resistanceListChar[1] = part.charList.GetCharGainFloat(CharType.ResistanceEnergy);
            resistanceListChar[2] = part.charList.GetCharGainFloat(CharType.ResistanceExplosive);
            resistanceListChar[3] = part.charList.GetCharGainFloat(CharType.ResistanceParticle);
            resistanceListChar[4] = part.charList.GetCharGainFloat(CharType.ResistanceQuantum);
        }
    }

    /// <summary>
    /// Shield counterpart of LoadCharUnit, using the ShieldResistance characteristic types.
    /// </summary>
    public void LoadCharShield(Part part)
    {
        if (part != null)
        {
            resistanceListChar[0] = part.charList.GetCharGainFloat(CharType.ShieldResistanceKinetic);
            resistanceListChar[1] = part.charList.GetCharGainFloat(CharType.ShieldResistanceEnergy);
            resistanceListChar[2] = part.charList.GetCharGainFloat(CharType.ShieldResistanceExplosive);
            resistanceListChar[3] = part.charList.GetCharGainFloat(CharType.ShieldResistanceParticle);
            resistanceListChar[4] = part.charList.GetCharGainFloat(CharType.ShieldResistanceQuantum);
        }
    }

    /// <summary>
    /// Armour counterpart of LoadCharUnit, using the ArmorResistance characteristic types.
    /// </summary>
    public void LoadCharArmor(Part part)
    {
        if (part != null)
        {
            resistanceListChar[0] = part.charList.GetCharGainFloat(CharType.ArmorResistanceKinetic);
            resistanceListChar[1] = part.charList.GetCharGainFloat(CharType.ArmorResistanceEnergy);
            resistanceListChar[2] = part.charList.GetCharGainFloat(CharType.ArmorResistanceExplosive);
            resistanceListChar[3] = part.charList.GetCharGainFloat(CharType.ArmorResistanceParticle);
            resistanceListChar[4] = part.charList.GetCharGainFloat(CharType.ArmorResistanceQuantum);
        }
    }
}
//====================================================================================================================================

/// <summary>
/// 武器穿透加成
/// 基础+额外技能
/// </summary>
public class AntiList {
	/// <summary>
	/// Slots per penetration list; every row of damageTypeList has this many entries.
	/// </summary>
	const int defenceTypeCount = 8;
	/// <summary>
	/// Number of damage-type bits that LoadBase scans. It equals the row count of damageTypeList,
	/// so a new row needs this count raised too.
	/// </summary>
	const int damageTypeCount = 14;
   
    /// <summary>
    /// Live penetration values read by the indexer and ToInfoText; Apply rebuilds them from the two
    /// arrays below.
    /// </summary>
    public float[] antiList = new float[defenceTypeCount]; //小 中型 大型 超级 建筑 护盾 护甲

    /// <summary>
    /// Filled by LoadBase from damageTypeList.
    /// </summary>
    public float[] antiListBase = new float[defenceTypeCount]; //小 中型 大型 超级 建筑 护盾 护甲
    /// <summary>
    /// Filled by LoadChar from the part's characteristics.
    /// </summary>
    public float[] antiListChar = new float[defenceTypeCount]; //小 中型 大型 超级 建筑 护盾 护甲

    /// <summary>
    /// Reads and writes the live array directly; a write is lost at the next Apply.
    /// </summary>
    public float this[int index] { //小 中型 大型 超级 建筑 护盾 护甲
        get { return antiList[index]; }
        set { antiList[index] = value; }
    }

    /// <summary>
    /// Always 8, matching every array here.
    /// </summary>
    public int Length {
        get { return defenceTypeCount; }
    }

	/// <summary>
	/// Rounds to two decimals for tooltip text.
	/// </summary>
	string F2 (float v)
	{
		return string.Format ("{0}", System.Math.Round (v, 2));
	}

    /// <summary>
    /// Row n is added when bit n of the damage type is set, and the columns follow the antiList
    /// slots. Rows stack: with bits 1 and 10 set, slot 0 becomes 25 + 75 = 100 and slot 6 becomes
    /// -75. Rows 0, 8 and 9 add nothing.
    /// </summary>
    static float[][] damageTypeList = new float[][]
    {
		new float[defenceTypeCount],
        new[] { 25f, 0f, 0f, 0f, 0f, 0f, 0f, 0f }, //动能
        new[] { 0f, 25f, 0f, 0f, 0f, 0f, 0f, 0f }, //能量
        new[] { 0f, 0f, 25f, 0f, 0f, 0f, 0f, 0f }, //爆炸
        new[] { 0f, 0f, 0f, 25f, 0f, 0f, 0f, 0f }, //粒子
        new[] { 0f, 0f, 0f, 0f, 25f, 0f, 0f, 0f }, //n维

        new[] { 0f, 0f, 0f, 0f, 0f, 25f, 0f, 0f },
        new[] { 0f, 0f, 0f, 0f, 0f, 0f, 25f, 0f },
        new[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f },

        new[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f },

        new[] { 75f, 75f, 75f, 75f, 75f, 0f, -75f, 0f },
        new[] { 0f, 0f, 0f, 0f, 0f, -50f, -50f, 0f },
        new[] { 0f, 0f, 0f, 0f, 0f, -50f, 75f, 0f },
        new[] { 100f, 100f, 100f, 100f, 100f, 0f, 0f, 0f },
    };

    /// <summary>
    /// Copies only the live antiList. The new object's base and bonus arrays stay zero, so calling
    /// Apply on the copy would reset its live values to zero.
    /// </summary>
    public AntiList Copy ()
	{
		AntiList al = new AntiList ();
		System.Array.Copy (this.antiList, al.antiList, defenceTypeCount);
		return al;
	}

    /// <summary>
    /// Rebuilds every live slot as base plus bonus with no clamping, so negative penetration is
    /// kept.
    /// </summary>
    public void Apply () {
		for (int i = 0;i < antiList.Length;i++) {
			antiList [i] = antiListBase [i] + antiListChar [i];
		}
    }
    
    /// <summary>
    /// Zeros the base, then sums the table rows for each set bit among bits 0–13; higher bits are
    /// ignored.
    /// </summary>
    public void LoadBase(DamageType damageType) {
        for (int i = 0; i < antiList.Length; i++) {
            antiListBase[i] = 0f;
        }

        for (int bt = 0; bt < damageTypeCount; bt++) {
            //如果需要穿透
            if (((int)damageType & 1 << bt) != 0) {
                for (int de = 0; de < defenceTypeCount; de++) {
                    antiListBase[de] += (damageTypeList[bt][de]);
                }
            }
        }
    }

    /// <summary>
    /// 我方舰队用Common塞入穿透
    /// </summary>
    public void LoadCharSimpleUnit(Part part, DamageType damageType) {
        // Bits 1 to 4 map to consecutive characteristic numbers 1701 to 1704.
        const int weaponAntiFirstChar = 1701;

        //通用穿透科研
        int projCommonLevel = VSWorldData.tech.GetTech(VSTechType.CommonAntiDamageAdd);

        VSTech projCommonTech = VSTechDefine.Get(VSTechType.CommonAntiDamageAdd);

        // The bonus grows linearly with the tech level, and level 0 gives 0.
        float value = projCommonTech.value * projCommonLevel;
        // Only bits 1 to 4 of the damage type get this bonus, so bit 2 becomes type 1702. Each
        // call appends a new set of entries to part.charList.
        for (int i = 1; i <= 4; i++)
        {
            if (((int)damageType & 1 << i) != 0)
            {
                CharType ch = (CharType)(weaponAntiFirstChar + (i - 1));
                Characteristic c = new Characteristic(TechCharProvider.inst, ch, value, CharScope.Global, TechCharProvider.Remark());

                part.charList.Add(c);
            }
        }

        //载入科研属性
        LoadChar(part);
    }

    /// <summary>
    /// Each slot queries its own characteristic type together with WeaponAntiAllHull, which all
    /// eight slots share.
    /// </summary>
    public void LoadChar(Part part) {
        antiListChar[0] = part.charList.GetCharGainFloat2(CharType.WeaponAntiMini, CharType.WeaponAntiAllHull);
        antiListChar[1] = part.charList.GetCharGainFloat2(CharType.WeaponAntiLight, CharType.WeaponAntiAllHull);
        antiListChar[2] = part.charList.GetCharGainFloat2(CharType.WeaponAntiMiddle, CharType.WeaponAntiAllHull);
        antiListChar[3] = part.charList.GetCharGainFloat2(CharType.WeaponAntiHeavy, CharType.WeaponAntiAllHull);
        antiListChar[4] = part.charList.GetCharGainFloat2(CharType.WeaponAntiSuper, CharType.WeaponAntiAllHull);
        antiListChar[5] = part.charList.GetCharGainFloat2(CharType.WeaponAntiBuilding, CharType.WeaponAntiAllHull);
        antiListChar[6] = part.charList.GetCharGainFloat2(CharType.WeaponAntiShield, CharType.WeaponAntiAllHull);
        antiListChar[7] = part.charList.GetCharGainFloat2(CharType.WeaponAntiArmor, CharType.WeaponAntiAllHull);
    }

    /// <summary>
    /// Returns null for values between -0.001 and 0.0001, so near-zero slots are hidden; the band
    /// is wider on the negative side. Positive totals get a leading +, negatives keep their minus
    /// sign, and a positive bonus is added in green: a total of 30 with a bonus of 10 reads
    /// +30%(+10%) after the localized name.
    /// </summary>
    public string ToInfoText(int i) {
        if (antiList[i] < 0.0001f && antiList[i] > -0.001f)
            return null;

        string tip = string.Empty;
        switch (i) {
		    case 0:
                tip = CibaLocalization.Get("WeaponAnti", "AntiMini");
			    break;
		    case 1:
                tip = CibaLocalization.Get("WeaponAnti", "AntiLight");
                break;
		    case 2:
                tip = CibaLocalization.Get("WeaponAnti", "AntiMiddle");
			    break;
		    case 3:
                tip = CibaLocalization.Get("WeaponAnti", "AntiHeavy");
			    break;
		    case 4:
                tip = CibaLocalization.Get("WeaponAnti", "AntiSuper");
			    break;
		    case 5:
                tip = CibaLocalization.Get("WeaponAnti", "AntiBuilding");
			    break;
		    case 6:
                tip = CibaLocalization.Get("WeaponAnti", "AntiShield");
			    break;
		    case 7:
                tip = CibaLocalization.Get("WeaponAnti", "AntiArmor");
			    break;
        }

        string value = (antiList[i] > 0 ? "+" + this.F2(antiList[i]) : this.F2(antiList[i])) + "%" +
                (antiListChar[i] > 0
                    ? 
                    string.Format("<color=#00ff00ff>(+{0}%)</color>", this.F2(antiListChar[i]))
                    : string.Empty);

        return tip + " " + value;
    }
}
//====================================================================================================================================
public class BulletManager {
    /// <summary>
    /// Parent for spawned projectiles. Init sets it by finding an object named Bullets or creating
    /// one.
    /// </summary>
    public static GameObject m_BulletNode;

    static GameObject[] m_FragmentsProto;

    /// <summary>
    /// Pools of inactive objects keyed by bulletName.faction. The same key is written to each
    /// model's name, so Free can find its list.
    /// </summary>
    static Dictionary<string, LinkedList<GameObject>> m_FlyerRecycle = new Dictionary<string, LinkedList<GameObject>>();

    /// <summary>
    /// Builds a model from a faction-styled template. Scale, skin and colour start from the style
    /// and are overridden by the reference when its scale is positive or its skin or colour string
    /// is non-empty. A colour with zero alpha falls back to the faction's main colour, so an empty
    /// colour string on a style whose colour has alpha 0 yields faction colours.
    /// </summary>
    private static Model _CreateModel(InfoModelStyleRef modelStyleRef,int faction)
    {
        //模型样式设定缩放和颜色，通过阵营获得基础颜色设定模型皮肤
        FactionData factionData = Common.factions[faction];
        ModelStyle ms = DefineModelStyle.GetModel(factionData.style, modelStyleRef.name);

        GameObject go = GameObject.Instantiate(ms.infoModel.infoBasic.prefabType) as GameObject;
        Model m = go.GetComponent<Model>();
        if (m == null)
            m = go.AddComponent<Model>();

        //设置颜色缩放
        float scale = ms.scale;
        string skin = ms.skin;
        Color color = ms.color;

        //风格
        if (modelStyleRef.scale > 0)
            scale = modelStyleRef.scale;
        if (modelStyleRef.skin != string.Empty)
            skin = modelStyleRef.skin;
        if (modelStyleRef.color != string.Empty)
            color = CibaColor.HexStrToColor(modelStyleRef.color);

        if (color.a > 0)
            m.New(ms.infoModel, color, faction, scale, skin);
        else
            m.New(ms.infoModel, factionData.mainColor, faction, scale, skin);

        return m;
    }

    /// <summary>
    /// Builds a model straight from a named InfoModel. The reference's scale and skin are passed as
    /// they are, and its colour replaces the faction's main colour only when the string is
    /// non-empty.
    /// </summary>
    private static Model _CreateModel(InfoModelRef modelRef,int faction)
    {
        FactionData factionData = Common.factions[faction];
        InfoModel im = InfoModel.Get(modelRef.name);

        GameObject go = GameObject.Instantiate(im.infoBasic.prefabType) as GameObject;
        Model m = go.GetComponent<Model>();
        if (m == null)
            m = go.AddComponent<Model>();
        
        if (modelRef.color == string.Empty)
            m.New(im, factionData.mainColor, faction, modelRef.scale, modelRef.skin);
        else
            //特定颜色
            m.New(im, CibaColor.HexStrToColor(modelRef.color), faction, modelRef.scale, modelRef.skin);

        return m;
    }

    /// <summary>
    /// Returns a pooled projectile when the name.faction list has one, reactivating it without
    /// calling New again. Otherwise it builds a new model, names it with the pool key, parents it
    /// under m_BulletNode and adds the controller type named by infoController.name, which must
    /// implement IBullet. Either way the caller still has to call Init.
    /// </summary>
    static IBullet _Get(string bulletName, int faction) {
        LinkedList<GameObject> goList;
        if (m_FlyerRecycle.TryGetValue(bulletName + "." + faction, out goList) && goList != null && goList.Count > 0) {
            //有对应回收站，且存在一些对象，从里面取出来一个，初始化
            GameObject go = goList.First.Value;
            goList.RemoveFirst();

            go.SetActive(true);
            return go.GetComponent<IBullet>();
        } else {
            //获得子弹信息
            InfoBullet infoBullet = InfoBullet.Get(bulletName);

            //通过子弹信息生成对应的模型
            Model model = infoBullet.modelRef != null
                ? _CreateModel(infoBullet.modelRef, faction)
                : _CreateModel(infoBullet.modelStyleRef, faction);

            model.name = bulletName + "." + faction;
            if(BulletManager.m_BulletNode != null )
                model.transform.SetParent(BulletManager.m_BulletNode.transform);

            //获取对应运动类型组件
            System.Type type = System.Type.GetType(infoBullet.infoController.name);
            //为Missile(驱动程序)添加子弹组件
            IBullet bullet = (IBullet)model.gameObject.AddComponent(type);
            bullet.New(model, infoBullet, faction);

            return bullet;
        }
    }

    /// <summary>
    /// 重载销毁，移动位置，变成不可见而已
    /// </summary>
    public static void Free(GameObject go)
    {
        // Deactivates the object and parks it far away, then appends it to the list named by the
        // object's name, creating that list on first use. The name is the pool key, so a renamed
        // object would land in a different list.
        go.SetActive(false);
        go.transform.position = Const.FAR_AWAY;

        //再次进行回收
        LinkedList<GameObject> goList;
        if (m_FlyerRecycle.TryGetValue(go.name, out goList))
        {
            goList.AddLast(go);
        }
        else//直接创建一个新的
        {
            goList = new LinkedList<GameObject>();
            goList.AddLast(go);
            m_FlyerRecycle.Add(go.name, goList);
        }
    }



    /// <summary>
    /// Resets the pool by finding or creating the Bullets parent and clearing every list. Clearing
    /// drops only the references; previously pooled objects stay in the scene, inactive.
    /// </summary>
    public static void Init() {
        //设置子弹节点
        {
            m_BulletNode = GameObject.Find("Bullets");
            if(m_BulletNode == null)
                m_BulletNode = new GameObject("Bullets");
        }

        m_FlyerRecycle.Clear();
    }

    /// <summary>
    /// Spawns a projectile fired by fromUnit, taking faction and player from that unit. A null or
    /// empty name returns null without spawning anything.
    /// </summary>
    public static IBullet CreateBullet(string bulletName, Vector3 dir, Vector3 position, Unit fromUnit, AttackInfo info) {
        //子弹名字为空，说明没有子弹
        if (bulletName == null || bulletName.Equals(string.Empty))
            return null;
        
        IBullet bullet = _Get(bulletName, fromUnit.faction);
        bullet.Init(position, dir, fromUnit, fromUnit.playerId, info);

        return bullet;
    }

    /// <summary>
    /// Spawns an area effect at a point with a zero direction. Unlike CreateBullet, faction and
    /// player are passed in explicitly rather than read from fromUnit.
    /// </summary>
    public static IBullet CreateAOE(string bulletName, Vector3 position, AttackInfo info, Unit fromUnit, int faction, int playerId) {
        //没有AOE特效，返回
        if (bulletName == null || bulletName.Equals(string.Empty))
            return null;

        IBullet bullet = _Get(bulletName, faction);
        bullet.Init(position, Vector3.zero, fromUnit, playerId, info);
        return bullet;
    }

    /// <summary>
    /// 产生特效等物体，不经过回收站，直接创建挂在子弹节点下
    /// </summary>
    public static GameObject CreateUnmanaged(string bulletName, Unit unit) {
        // Builds a fresh effect the way a pool miss in _Get does, but skips the pool lookup and
        // Init and returns the GameObject. It still carries the pool-key name, so passing it to
        // Free puts it in the matching pool.
        int faction = unit.faction;
        FactionData factionData = Common.factions[unit.faction];

        InfoBullet infoBullet = InfoBullet.Get(bulletName);

        //通过子弹信息生成对应的模型
        Model model = infoBullet.modelRef != null
            ? _CreateModel(infoBullet.modelRef, faction)
            : _CreateModel(infoBullet.modelStyleRef, faction);

        model.name = bulletName + "." + faction;
        if(BulletManager.m_BulletNode != null )
            model.transform.SetParent(BulletManager.m_BulletNode.transform);

        //获取对应运动类型组件
        System.Type type = System.Type.GetType(infoBullet.infoController.name);
        //为Missile(驱动程序)添加子弹组件
        IBullet bullet = (IBullet)model.gameObject.AddComponent(type);
        bullet.New(model, infoBullet, faction);

        return model.gameObject;
    }
}
//====================================================================================================================================
class CharTypeValueHelper
{
    /// <summary>
    /// How a characteristic value is rounded and formatted: as a whole number or to two decimals.
    /// </summary>
    public enum CharValueType
    {
        Int,
        Float2
    }
    /// <summary>
    /// Built lazily on first use; types missing from it count as Float2.
    /// </summary>
    private static Dictionary<CharType, CharValueType> dict = null;
    /// <summary>
    /// Registers the characteristic types treated as whole numbers; the null check makes repeat
    /// calls do nothing.
    /// </summary>
    static void _Init()
    {
        if (dict != null)
            return;
        //使用字典替代switch用法
        dict = new Dictionary<CharType, CharValueType>();
        dict.Add(CharType.HpAdd, CharValueType.Int);
        dict.Add(CharType.DefenceAdd, CharValueType.Int);
        dict.Add(CharType.MoveSpeedAdd, CharValueType.Int);
        dict.Add(CharType.PowerSupplyAdd, CharValueType.Int);
        dict.Add(CharType.WeaponAttackAdd, CharValueType.Int);
        dict.Add(CharType.ArmorAdd, CharValueType.Int);
        dict.Add(CharType.ArmorHpAdd, CharValueType.Int);
        dict.Add(CharType.ShieldHpAdd, CharValueType.Int);
        dict.Add(CharType.ShieldDefenceAdd, CharValueType.Int);
        dict.Add(CharType.SkillLevelAdd, CharValueType.Int);
        dict.Add(CharType.SkillSpecifiedLevelAdd, CharValueType.Int);
        dict.Add(CharType.CommonLevelAdd, CharValueType.Int);
    }

    /// <summary>
    /// Scales value by factor and rounds by type. With value 3 and factor 1.4, HpAdd is Int and
    /// gives RoundToInt(4.2) = 4, while an unlisted type gives 4.2.
    /// </summary>
    public static float Factor(CharType type, float value,float factor)
    {
        if (dict == null)
        {
            _Init();
        }
        const int fM = 2;

        CharValueType c = CharValueType.Float2;
        if (dict.ContainsKey(type))
        {
            c = dict[type];
        }
        switch (c)
        {
            case CharValueType.Float2:
                return (float)System.Math.Round(value * factor,fM); 
            case CharValueType.Int:
                return Mathf.RoundToInt(value * factor);
            default:
                return value * factor;
        }
    }

    /// <summary>
    /// Formats without scaling. Int types are truncated rather than rounded, so 4.7 prints as 4,
    /// although Factor would round 4.7 to 5.
    /// </summary>
    public static string Format(CharType type, float value)
    {
        if (dict == null)
        {
            _Init();
        }
        const int fM = 2;

        CharValueType c = CharValueType.Float2;
        if (dict.ContainsKey(type))
        {
            c = dict[type];
        }
        switch (c)
        {
            case CharValueType.Float2:
                return string.Format("{0}", System.Math.Round(value, fM));
            case CharValueType.Int:
                return ((int)value).ToString();
            default:
                return string.Empty;
        }
    }
}


//====================================================================================================================================
public class CharAppliable {
    /// <summary>
    /// Decides from the numeric range of the characteristic type whether it applies to part; the
    /// tests run top to bottom and the first true wins. Above 11000 is always true, 10001–10099
    /// needs the part to have any skill, and 10101–10999 needs a non-empty targetName found in the
    /// part's skill list. The exact values 10000, 10100 and 11000 match none of these, and these
    /// checks apply to weapons too.
    /// </summary>
    public static bool ApplyCheck(Part part, CharType ch, string targetName) {
        int ich = (int)ch;

        // 全局
        if (ich > 11000)
            return true;

        // 非全局的技能相关.
        if (ich > 10000 &&
            ich < 10100 && 
            part.skillInfoList.Count > 0)	//你得有技能.
            return true;

        //指定目标相关
        if (ich > 10100 &&
            ich < 11000 &&
            targetName != null && targetName != string.Empty &&
            part.skillInfoList.Contain(targetName))
            return true;

        //武器
        if (part.partType == PartType.Weapon) {
            // Weapons accept only 1000–2000: below 1800 always, 1800–1899 for the Continue or
            // Cooldown attack modes, and above 1900 for DPC; exactly 1900 is rejected. The types
            // 1701–1704 that AntiList.LoadCharSimpleUnit adds fall in the first band.
            if (ich < 1000 || ich > 2000)
                return false;

            //一般 <
            if (ich < 1800)
                return true;

            // partImp must be a Weapon for a weapon part, since a null from the as-cast would
            // throw when attackMode is read.
            AttackMode am = (part.partImp as Weapon).attackMode;

            if (am == AttackMode.Continue || am == AttackMode.Cooldown)
	        {
                if (ich < 1900) //是 <
                    return true;
            }

            if (am == AttackMode.DPC && ich > 1900) //是 >
                return true;

            return false;
        }

        //4000以下，按千位对应部件类型
        if (ich < 4000) {
            //单纯枚举对应的数值，在1000，2000，3000...
            PartType pm = (PartType)(ich / 1000);

            //判断类型枚举是否一致
            if (part.partType == pm)
                return true;
        }

        // Non-weapon parts below 4000 matched on the thousands digit above, so 2503 compares
        // against (PartType)2. Anything else, including 4000 up to 10000, ends here as not
        // applicable.
        return false;
    }

    /// <summary>
    /// Accepts every characteristic, whatever the unit, type or target.
    /// </summary>
    public static bool ApplyCheckSimpleUnit(Unit unit, CharType ch, string targetName) {
        return true;
    }

}
/// <summary>
/// A stat modifier holding a type, a base value with per-level and per-star increments, a scope and
/// an optional target part and attribute. Every field except provider maps to an XML attribute.
/// </summary>
[XmlType("Characteristic")]
public struct Characteristic {
    [XmlAttribute]
    public CharType type;

    [XmlAttribute("base")]
    public float valueBase;

    [XmlAttribute ("levelUpAdd")]
    public float valueLevelUpAdd;

    [XmlAttribute ("starUpAdd")]
    public float valueStarUpAdd;

    [XmlAttribute]
    public string remark;                 //特性备注

    [XmlAttribute]
    public CharScope scope;

    [XmlAttribute]
    public string targetName;             //应用的Part名称

    [XmlAttribute]
    public string targetAttr;             //应用的属性名称

    /// <summary>
    /// Not serialized, so a deserialized value has no provider until one is set, and the value
    /// property needs it.
    /// </summary>
    [XmlIgnore] 
    public ICharProvider provider;

    /// <summary>
    /// Field-by-field copy, including the provider reference.
    /// </summary>
    public Characteristic (Characteristic other)
	{
		this.provider = other.provider;
		this.type = other.type;
		this.valueBase = other.valueBase;
		this.valueLevelUpAdd = other.valueLevelUpAdd;
		this.valueStarUpAdd=  other.valueStarUpAdd;
		this.remark=  other.remark;
		this.scope = other.scope;
		this.targetName= other.targetName;
		this.targetAttr= other.targetAttr;
		
	}

    /// <summary>
    /// Creates a flat modifier with no level or star growth, so value equals v whatever the
    /// provider's level and star.
    /// </summary>
    public Characteristic(ICharProvider p, CharType t, float v, CharScope s = CharScope.Self,
                            string r = "", string tName = null, string tAttr = null) {
        this.provider = p;

        this.type = t;
        this.valueBase = v;
        this.remark = r;
        this.scope = s;
        this.valueLevelUpAdd = 0;
        this.valueStarUpAdd = 0;

        this.targetName = tName;
        this.targetAttr = tAttr;
    }

    /// <summary>
    /// Same as the constructor above, with the level and star increments set.
    /// </summary>
    public Characteristic(ICharProvider p, CharType t, float v, float vLevel, float vStar, CharScope s = CharScope.Self,
                            string r = "", string tName = null, string tAttr = null)
    {
        this.provider = p;

        this.type = t;
        this.valueBase = v;
        this.remark = r;
        this.scope = s;
        this.valueLevelUpAdd = vLevel;
        this.valueStarUpAdd = vStar;

        this.targetName = tName;
        this.targetAttr = tAttr;
    }

    [XmlIgnore]
    public float value {
        // Example: base 10, level increment 2, star increment 5 and a provider at level 3 with
        // star 1 give 10 + 2×2 + 1×5 = 19; level 1 with star 0 gives the base alone.
        get {
            //基础 + (等级 - 1) * 等级加成 + 星级 * 星级加成
            return this.valueBase + (this.provider.GetLevel() - 1) * this.valueLevelUpAdd + this.provider.GetStar() * this.valueStarUpAdd;
        }
    }

    /// <summary>
    /// Identity test that ignores values and provider: entries with the same type, remark, scope,
    /// target name and target attribute count as the same kind even when their numbers differ.
    /// Strings compare by content.
    /// </summary>
    public bool IsSameType(ref Characteristic other) {
        if (other.type == this.type && other.remark == this.remark && other.scope == this.scope &&
            other.targetAttr == this.targetAttr && other.targetName == this.targetName)
            return true;

        return false;
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and throws when the name is not a CharType member.
    /// </summary>
    public static CharType TypeFromStr(string ch) {
        return (CharType)System.Enum.Parse(typeof(CharType), ch);
    }

    /// <summary>
    /// Same parsing rule for CharScope names.
    /// </summary>
    public static CharScope ScopeFromStr(string s) {
        return (CharScope)System.Enum.Parse(typeof(CharScope), s);
    }
}
//====================================================================================================================================
public class EffectParams : MonoBehaviour
{
    /// <summary>
    /// Whether the color field is to be used; the colour itself defaults to white.
    /// </summary>
    public bool useColor = true;
    public Color color = Color.white;
}

/// <summary>
/// Adds a width and height pair to the effect parameters, both defaulting to 4.
/// </summary>
public class EffectParamsHalo : EffectParams
{
    public float sizeX = 4.0f; 
    public float sizeY = 4.0f;
}
