using UnityEngine;

/// <summary>
/// Small vector helpers.
/// </summary>
public static class CibaMath
{
    /// <summary>
    /// The same point with its z set.
    /// </summary>
    public static Vector3 Z(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 Z(this Vector2 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 Z0(this Vector3 v)
    {
        return new Vector3(v.x, v.y, 0f);
    }
}
