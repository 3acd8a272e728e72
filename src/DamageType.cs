/// <summary>
/// Damage kinds as bit flags; a weapon may carry several. Bit i picks row i of AntiList's table.
/// </summary>
[System.Flags]
public enum DamageType
{
    Normal = 1 << 0,
    Kinetic = 1 << 1,       //动能
    Energy = 1 << 2,        //能量
    Explosive = 1 << 3,     //爆炸
    Particle = 1 << 4,      //粒子
    Quantum = 1 << 5,       //n维
}
