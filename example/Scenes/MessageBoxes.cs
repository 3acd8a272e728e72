// The shared message boxes: MessageBoxOK (one button) and MessageBoxYesNo (two).
using UnityEngine;

static partial class Scenes
{
    [Prefab("ModalDialog/MessageBoxOK")]
    static GameObject MessageBoxOK()
    {
        // The prefab root carries the message box component; the message text and the button sit
        // as children under it.
        GameObject box = Ui.Obj("MessageBoxOK", null);
        CibaMessageBox dialog = box.AddComponent<CibaMessageBox>();
        dialog.textMsg = Ui.Text("TextMsg", box.transform);
        // The OK button is wired to call Exit on the dialog with ModalDialogExitCode.OK. Its child
        // label is stored in textYes, because this one-button box has no textNo.
        dialog.textYes = Ui.Text("Text", Ui.Button("ButtonOk", box.transform, dialog, "Exit", ModalDialogExitCode.OK).transform);
        return box;
    }

    [Prefab("ModalDialog/MessageBoxYesNo")]
    static GameObject MessageBoxYesNo()
    {
        GameObject box = Ui.Obj("MessageBoxYesNo", null);
        CibaMessageBox dialog = box.AddComponent<CibaMessageBox>();
        dialog.textMsg = Ui.Text("TextMsg", box.transform);
        // Yes calls Exit with CONFIRM and No calls Exit with Close. Both labels are named "Text"
        // but live under different buttons, so the two names do not clash.
        dialog.textYes = Ui.Text("Text", Ui.Button("ButtonYes", box.transform, dialog, "Exit", ModalDialogExitCode.CONFIRM).transform);
        dialog.textNo = Ui.Text("Text", Ui.Button("ButtonNo", box.transform, dialog, "Exit", ModalDialogExitCode.Close).transform);
        return box;
    }
}
