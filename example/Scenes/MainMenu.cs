// The main menu scene.
static partial class Scenes
{
    [Scene("VSMainMenu")]
    static void MainMenu()
    {
        Ui.Obj("Canvas", null);
    }
}
