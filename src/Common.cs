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

        // Old save files are converted before any other save data is read.
        VSDataVersion.Transfer();
        VSWorldData.Load();
        VSOption.Load();
        VSSetting.Load();
    }
}
