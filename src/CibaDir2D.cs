using UnityEngine;

/// <summary>
/// Directions in the 2D plane, angles in degrees counted from the x axis.
/// </summary>
public static class CibaDir2D
{
    public static Vector3 AngleToDir(this float angle)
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

    public static float DirToAngle(this Vector3 dir)
    {
        return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// How far a direction lies from an angle, in 0 to 180.
    /// </summary>
    public static float Angle(Vector3 dir, float angle)
    {
        return Mathf.Abs(Angle(AngleToDir(angle), dir));
    }

    /// <summary>
    /// Turns the angle toward the direction by at most speed degrees a second.
    /// </summary>
    public static void RotateToDir(Vector3 dir, ref float angle, float speed)
    {
        float diff = Angle(AngleToDir(angle), dir);
        float step = speed * Time.deltaTime;
        angle += Mathf.Clamp(diff, -step, step);
    }

    /// <summary>
    /// Turns the transform's up toward the direction by at most speed degrees a second.
    /// </summary>
    public static void RotateToDir(Vector3 dir, Transform transform, float speed)
    {
        float angle = transform.up.DirToAngle();
        RotateToDir(dir, ref angle, speed);
        transform.up = AngleToDir(angle);
    }
}
