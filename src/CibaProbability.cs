/// <summary>
/// A chance out of a whole: New(3).Test(1) is true one time in three.
/// </summary>
public class CibaProbability
{
    int _whole;

    public static CibaProbability New(int whole = 100)
    {
        return new CibaProbability { _whole = whole };
    }

    public bool Test(int part)
    {
        return UnityEngine.Random.Range(0, _whole) < part;
    }
}
