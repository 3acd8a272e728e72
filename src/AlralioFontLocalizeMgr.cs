/// <summary>
/// Sets up the fonts of the current language's texts at the start; the stand-in draws no text,
/// so there is no font to pick.
/// </summary>
public class AlralioFontLocalizeMgr
{
    public static void Init()
    {
    }
}
