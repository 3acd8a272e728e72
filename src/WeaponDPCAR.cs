/// <summary>
/// A lasting attack on the area ahead of the weapon, begun when an enemy is in its arc.
/// </summary>
public abstract class WeaponDPCAR : WeaponDPC
{
}
