using System.Collections.Generic;

/// <summary>
/// The lines of a part's or unit's info text; null lines are skipped.
/// </summary>
public class PartInfoText
{
    public List<string> lines = new List<string>();

    public void Add(string text, string tips)
    {
        if (text != null)
        {
            lines.Add(text);
        }
    }
}
