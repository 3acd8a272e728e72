using System.Collections.Generic;

/// <summary>
/// A part's characteristics; gains of one type add up.
/// </summary>
public class CharacteristicList : List<Characteristic>
{
    public float GetCharGainFloat(CharType type)
    {
        float sum = 0f;
        for (int i = 0; i < this.Count; i++)
        {
            if (this[i].type == type)
            {
                sum += this[i].value;
            }
        }
        return sum;
    }

    /// <summary>
    /// One line a characteristic: its localized name and value, e.g. "Attack +5".
    /// </summary>
    public void ToInfoText(List<string> textList)
    {
        for (int i = 0; i < this.Count; i++)
        {
            textList.Add(CibaLocalization.Get("CharType", this[i].type.ToString()) + " +" + System.Math.Round(this[i].value, 2));
        }
    }

    public int GetCharGainInt(CharType type)
    {
        return (int)GetCharGainFloat(type);
    }

    /// <summary>
    /// The gains of both types together.
    /// </summary>
    public float GetCharGainFloat2(CharType type, CharType type2)
    {
        return GetCharGainFloat(type) + GetCharGainFloat(type2);
    }
}
