/// <summary>
/// Picks the font that the current language's texts are shown in, named in the language's Core
/// texts.
/// </summary>
public class AlralioFontLocalizeMgr
{
    public static string fontName = string.Empty;

    public static void Init()
    {
        fontName = CibaLocalization.GetCore("Font", "Name");
    }
}
