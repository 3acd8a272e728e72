/// <summary>
/// A weapon that fires in turn along its own heading, at what lies in its arc.
/// </summary>
public abstract class WeaponNormalNA : WeaponNormal
{
}
