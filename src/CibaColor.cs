/*
 * Colour helpers: a copy of a colour with a new alpha, and hex text read as pairs scaled from
 * 0-255 to 0-1.
 */
using System.Globalization;
using UnityEngine;

public static class CibaColor
{
    public static Color Alpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Reads "RRGGBB" or "RRGGBBAA", with or without a leading '#'.
    /// </summary>
    public static Color HexStrToColor(string hex)
    {
        hex = hex.TrimStart('#');
        // Parts absent from the text stay 1, so "FF0000" is opaque red; a trailing odd digit is
        // ignored.
        float[] c = { 1f, 1f, 1f, 1f };
        for (int i = 0; i < 4 && i * 2 + 2 <= hex.Length; i++)
            c[i] = int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
        return new Color(c[0], c[1], c[2], c[3]);
    }
}
