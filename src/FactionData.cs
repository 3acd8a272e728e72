using UnityEngine;

/// <summary>
/// A faction's look: its model style and its colours.
/// </summary>
public class FactionData
{
    public Style style;
    public Color mainColor;
    public Color focusColor;
}
