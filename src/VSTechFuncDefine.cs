/// <summary>
/// Where a research's bonus goes: the stats it raises, for a defence type or for named units.
/// </summary>
public class VSTechFuncDefine
{
    public VSTechFuncTarget target;
    public DefenceType defenceType;
    public CharType[] chars;
    public string[] name;
}
