using UnityEngine;

public class VSUtils
{
    public static Color Alpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
