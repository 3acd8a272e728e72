// The world map scene and its milestone banner.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    [Scene("VSWorldMap")]
    static void WorldMap()
    {
        // Always makes a new Canvas, unlike the workshop, and the mission banner's Image sits on
        // the banner object itself.
        Transform canvas = Ui.Obj("Canvas", null).transform;
        VSWorldMapMission mission = Ui.Add<VSWorldMapMission>("Mission", canvas);
        mission.panel = mission.gameObject.AddComponent<Image>();
        mission.text = Ui.Text("Text", mission.transform);
        mission.icon = Ui.Image("Icon", mission.transform);
    }
}
