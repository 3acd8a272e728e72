/// <summary>
/// One roll out of a whole, tested against parts in turn: each Test adds its part to those
/// tested before, so New(100).Test(25), then Test(35), is true for 25 and then 35 of the hundred.
/// </summary>
public class CibaProbability
{
    int _roll;
    int _tested;

    public static CibaProbability New(int whole = 100)
    {
        return new CibaProbability { _roll = UnityEngine.Random.Range(0, whole) };
    }

    public bool Test(int part)
    {
        _tested += part;
        return _roll < _tested;
    }
}
