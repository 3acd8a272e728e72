using System;

public class CibaRandom
{
    /// <summary>
    /// The upper end is excluded.
    /// </summary>
    public static int Range(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static float Range(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// A normally distributed value around mean (Box-Muller).
    /// </summary>
    public static float GaussianDistribution(float mean, float stdDev)
    {
        float u1 = 1f - UnityEngine.Random.value;
        float u2 = UnityEngine.Random.value;
        return mean + stdDev * (float)(Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2));
    }

    /// <summary>
    /// The numbers 0 to count - 1 in a random order.
    /// </summary>
    public static int[] CreateDisorderNumberArray(int count)
    {
        int[] array = new int[count];
        for (int i = 0; i < count; i++)
            array[i] = i;
        for (int i = count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            int t = array[i];
            array[i] = array[j];
            array[j] = t;
        }
        return array;
    }

    /// <summary>
    /// True with the given percent chance.
    /// </summary>
    public static bool ChooseInTwoWithPercent(float percent)
    {
        return UnityEngine.Random.Range(0f, 100f) < percent;
    }
}
