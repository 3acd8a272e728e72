// Stand-in for 2D Toolkit (tk2d): a sprite that holds its colour and sprite name, and the camera
// whose screen camera turns pointer points into world points, with its settings (viewport rect and
// pixels per meter), which it holds. The host gives pointer points in world units, so a point stays
// where it is.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;

    /// <summary>The name of the sprite it shows from its collection.</summary>
    public string spriteName;

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dCamera : MonoBehaviour
{
    static tk2dCamera instance;

    /// <summary>The active 2D Toolkit camera of the scene.</summary>
    public static tk2dCamera Instance
    {
        get
        {
            if (!instance) instance = FindObjectOfType<tk2dCamera>();
            return instance;
        }
    }

    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }

    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
}

public class tk2dCameraSettings
{
    public Rect rect = new Rect(0f, 0f, 1f, 1f);
    public float orthographicPixelsPerMeter = 1f;
}
