using UnityEngine;

public class Const
{
    /// <summary>
    /// Where pooled objects are parked out of play.
    /// </summary>
    public static readonly Vector3 FAR_AWAY = new Vector3(100000f, 100000f, 0f);

    /// <summary>
    /// An attribute's localized name and its value.
    /// </summary>
    public static string AttributeText(string name, string value)
    {
        return CibaLocalization.Get("Attribute", name) + " " + value;
    }
}
