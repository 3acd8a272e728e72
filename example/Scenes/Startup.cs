// The startup scene and the story box it opens.
using UnityEngine;

static partial class Scenes
{
    [Scene("VSFirstLoading")]
    static void FirstLoading()
    {
        Transform canvas = Ui.Obj("Canvas", null).transform;
        // The loading component sits on a root object outside the canvas, while its background,
        // progress bar and progress text are children of the canvas.
        VSFirstLoading loading = Ui.Add<VSFirstLoading>("FirstLoading", null);
        loading.imageBG = Ui.Image("ImageBG", canvas);
        loading.imageProgressBar = Ui.Image("ImageProgressBar", canvas);
        loading.textProgress = Ui.Text("TextProgress", canvas);
    }

    [Prefab("ModalDialog/MessageBoxStory")]
    static GameObject MessageBoxStory()
    {
        GameObject box = Ui.Obj("MessageBoxStory", null);
        // The story box follows the chest box's layout: a modal dialog on the root, a component
        // that holds the story Text, and an OK button that calls Exit on the dialog with OK.
        CibaModalDialog dialog = box.AddComponent<CibaModalDialog>();
        box.AddComponent<VSMsgBoxStory>().textStory = Ui.Text("TextStory", box.transform);
        Ui.Button("ButtonOk", box.transform, dialog, "Exit", ModalDialogExitCode.OK);
        return box;
    }
}
