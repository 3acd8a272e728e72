using System.Collections.Generic;

/// <summary>
/// The lines of a part's or unit's info text; null lines are skipped.
/// </summary>
public class PartInfoText
{
    public List<string> textList = new List<string>();

    public void Add(string text, string tips)
    {
        if (text != null)
        {
            textList.Add(text);
        }
    }

    public override string ToString()
    {
        return string.Join("\n", textList);
    }
}
