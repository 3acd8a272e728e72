// The scenes and prefabs of the game, built in code: each scene holds the objects that the game's
// components sit on, with their inspector fields set.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public const string Startup = "VSFirstLoading";

    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "VSFirstLoading", FirstLoading },
        { "VSMainMenu", MainMenu },
        { "VSBattle", Battle },
    };

    public static void Build(string name)
    {
        Action build;
        if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("no scene " + name);
        build();
    }

    public static void RegisterPrefabs()
    {
        Resources.RegisterPrefab("ModalDialog/MessageBoxStory", MessageBoxStory);
    }

    static void FirstLoading()
    {
        Transform canvas = Ui.Obj("Canvas", null).transform;
        VSFirstLoading loading = Ui.Add<VSFirstLoading>("FirstLoading", null);
        loading.imageBG = Ui.Image("ImageBG", canvas);
        loading.imageProgressBar = Ui.Image("ImageProgressBar", canvas);
        loading.textProgress = Ui.Text("TextProgress", canvas);
    }

    static void MainMenu()
    {
        Ui.Obj("Canvas", null);
    }

    static void Battle()
    {
        Ui.Obj("Canvas", null);
    }

    static GameObject MessageBoxStory()
    {
        GameObject box = Ui.Obj("MessageBoxStory", null);
        CibaModalDialog dialog = box.AddComponent<CibaModalDialog>();
        box.AddComponent<VSMsgBoxStory>().textStory = Ui.Text("TextStory", box.transform);
        Ui.Button("ButtonOk", box.transform, dialog, "Exit", ModalDialogExitCode.OK);
        return box;
    }
}
