/// <summary>
/// Text helpers shared by the screens.
/// </summary>
public class VSUtils
{
    /// <summary>
    /// A span as "1d 02:03:04", "02:03:04" or "03:04"; a span that has passed reads "00:00".
    /// </summary>
    public static string Duration(int day, int hour, int min, int sec)
    {
        if (day < 0 || hour < 0 || min < 0 || sec < 0)
            return "00:00";
        string text = min.ToString("D2") + ":" + sec.ToString("D2");
        if (day > 0 || hour > 0)
            text = hour.ToString("D2") + ":" + text;
        if (day > 0)
            text = day + "d " + text;
        return text;
    }
}
