using UnityEngine;

/// <summary>
/// The battle's camera: where it rests as the screen fit places it, and the shake of a large
/// explosion, which its ShakeCamera plays.
/// </summary>
public class BattleCamera : MonoBehaviour
{
    static BattleCamera _instance;

    void Awake()
    {
        _instance = this;
    }

    public void InitPosition(Vector3 position)
    {
        transform.position = position;
    }

    public static void Shake()
    {
        if (_instance != null)
        {
            _instance.GetComponent<ShakeCamera>().Shake();
        }
    }
}
