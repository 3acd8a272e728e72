/// <summary>
/// A turret that fires in turn, turning to aim at its target.
/// </summary>
public abstract class WeaponNormalAA : WeaponNormal
{
    protected override bool _aims
    {
        get { return true; }
    }
}
