/// <summary>
/// A research's bonus per level: value, and value2 for its second stat; it opens at baseLevel.
/// </summary>
public class VSTech
{
    public VSTechType type;
    public float value;
    public float value2;
    public int baseLevel;
}
