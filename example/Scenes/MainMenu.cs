// The main menu scene and its starfield.
using UnityEngine;

static partial class Scenes
{
    /// <summary>
    /// Registers this builder for the same scene as the shop builder; the shop builder looks this
    /// canvas up by name.
    /// </summary>
    [Scene("VSMainMenu")]
    static void MainMenu()
    {
        Ui.Obj("Canvas", null);
        VSMainMenuBackground background = Ui.Add<VSMainMenuBackground>("Background", null);
        // The star prefab comes from a builder lambda, and the background receives it as a
        // one-element array.
        background.starType = new[] { Runtime.BuildAsset(() => Ui.Add<VSStar>("Star", null).gameObject) };
    }
}
