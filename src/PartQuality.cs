using UnityEngine;

/// <summary>
/// Part quality, 0 to 4: how many points a random part spends (see PartRandom) and the colour
/// that shows it. Each draw has its own odds.
/// </summary>
public class PartQuality
{
    /// <summary>
    /// The chance, in percent, that a random design is a special one.
    /// </summary>
    public const float specialRandomDesignProbPrecent = 10f;

    static readonly float[] _weightNormal = { 40, 30, 18, 9, 3 };
    static readonly float[] _weightLowMF = { 55, 35, 10, 0, 0 };
    static readonly float[] _weightHighQuality = { 0, 30, 40, 22, 8 };

    static int _Random(float[] weights)
    {
        CibaWeightEvent<int> we = new CibaWeightEvent<int>();
        for (int q = 0; q < weights.Length; q++)
        {
            if (weights[q] > 0)
                we.AddEvent(q, weights[q]);
        }
        return we.Get();
    }

    public static int Random()
    {
        return _Random(_weightNormal);
    }

    public static int RandomLowMF()
    {
        return _Random(_weightLowMF);
    }

    public static int RandomHighQuality()
    {
        return _Random(_weightHighQuality);
    }

    public static Color GetColor(int quality)
    {
        return Common.qualityColors[quality];
    }
}
