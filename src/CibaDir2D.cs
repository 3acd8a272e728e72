using UnityEngine;

/// <summary>
/// Directions in the 2D plane, angles in degrees counted from the x axis.
/// </summary>
public class CibaDir2D
{
    public static Vector3 AngleToDir(float angle)
    {
        float r = angle * Mathf.Deg2Rad;
        return new Vector3(Mathf.Cos(r), Mathf.Sin(r), 0f);
    }

    /// <summary>
    /// The signed angle from one direction to the other, in -180 to 180.
    /// </summary>
    public static float Angle(Vector3 from, Vector3 to)
    {
        float a = (Mathf.Atan2(to.y, to.x) - Mathf.Atan2(from.y, from.x)) * Mathf.Rad2Deg;
        return Mathf.Repeat(a + 180f, 360f) - 180f;
    }

    public static bool DistanceLessThan(Vector3 a, Vector3 b, float distance)
    {
        float dx = a.x - b.x, dy = a.y - b.y;
        return dx * dx + dy * dy < distance * distance;
    }
}
