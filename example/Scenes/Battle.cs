// The battle scene.
static partial class Scenes
{
    [Scene("VSBattle")]
    static void Battle()
    {
        Ui.Obj("Canvas", null);
    }
}
