using UnityEngine.UI;

/// <summary>
/// The message boxes MessageBoxOK and MessageBoxYesNo: a text and one or two buttons whose labels
/// are UI texts.
/// </summary>
public class CibaMessageBox : CibaModalDialog
{
    public Text textMsg;
    public Text textYes;
    public Text textNo;

    public CibaMessageBox ShowMsgWithText(string text)
    {
        textMsg.text = text;
        return this;
    }

    public CibaMessageBox ShowYes(string key)
    {
        textYes.text = CibaLocalization.GetUI(key);
        return this;
    }

    public CibaMessageBox ShowNo(string key)
    {
        textNo.text = CibaLocalization.GetUI(key);
        return this;
    }
}
