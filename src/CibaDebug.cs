/// <summary>
/// Passes a message straight to Unity's console log.
/// </summary>
public class CibaDebug
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }
}
