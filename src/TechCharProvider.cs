/// <summary>
/// The provider of research bonuses: their values already hold the research level.
/// </summary>
public class TechCharProvider : ICharProvider
{
    public static readonly TechCharProvider inst = new TechCharProvider();

    public static string Remark()
    {
        return CibaLocalization.Get("Remark", "Tech");
    }

    public int GetLevel()
    {
        return 1;
    }

    public int GetStar()
    {
        return 0;
    }
}
