/// <summary>
/// A lasting attack on one target that the weapon turns to aim at.
/// </summary>
public abstract class WeaponDPCAA : WeaponDPC
{
    protected override bool _aims
    {
        get { return true; }
    }
}
