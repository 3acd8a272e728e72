/// <summary>
/// The system's own messages, such as a purchase channel's answer; here they show as a short
/// popup text.
/// </summary>
public class CibaSystemUtils
{
    public void ShowMessage(string msg)
    {
        CibaPopupTextWindow.ShowMsg(msg);
    }
}
