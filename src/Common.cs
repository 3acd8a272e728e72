using UnityEngine;

public enum GameState
{
    FleetPrepare,
    Fleet,
    UnitEditor,
}

/// <summary>
/// State shared by every scene. Each scene's start calls Init, so the scene that opens first
/// prepares the data and the later ones find it ready.
/// </summary>
public class Common
{
    public static GameState gameState;

    /// <summary>
    /// By faction id: 1 is the player's, 2 the raiders'.
    /// </summary>
    public static FactionData[] factions =
    {
        new FactionData { style = Style.Human, mainColor = Color.gray, focusColor = Color.white },
        new FactionData { style = Style.Human, mainColor = new Color(0.3f, 0.6f, 1f), focusColor = Color.white },
        new FactionData { style = Style.Alien, mainColor = new Color(1f, 0.35f, 0.3f), focusColor = Color.yellow },
    };

    /// <summary>
    /// Part quality 0 to 4: grey, green, blue, purple, orange.
    /// </summary>
    public static Color[] qualityColors =
    {
        new Color(0.8f, 0.8f, 0.8f), new Color(0.3f, 1f, 0.3f), new Color(0.3f, 0.6f, 1f), new Color(0.8f, 0.4f, 1f), new Color(1f, 0.6f, 0.1f),
    };

    /// <summary>
    /// Battle objects hold still while it is set.
    /// </summary>
    public static bool pause;

    public static bool isInBattle;

    static bool _inited;

    public static void Init(GameState state)
    {
        gameState = state;
        Init();
    }

    public static void Init()
    {
        if (_inited)
            return;
        _inited = true;

        // A scene opened on its own, such as the fleet, starts these as the startup scene does.
        CibaNetworkTime.Init();
        VSAudioPlayer.Init();

        // Old save files are converted before any other save data is read.
        VSDataVersion.Transfer();
        VSWorldData.Load();
        VSOption.Load();
        VSSetting.Load();

        // The definitions the fleet and the battle build units from.
        InfoModel.Init();
        InfoBullet.Init();
        DefineModelStyle.Init();
        SimpleUnitDefine.Init();
        VSUnitConfigDefine.Init();
        SkillDefine.Init();
        VSMissionDefine.Init();
        PartDesignDefine.Init();
        CustomUnitTemplateDefine.Init();
        VSDriverDefine.Init();
        VSWorldData.driver.Check();
        VSDialog.Init();
        VSTechFunc.Init();
        GlobalBattle.Init();
    }
}
