// Stand-in for 2D Toolkit (tk2d): a sprite that holds its colour and sprite name, and the camera whose screen
// camera turns pointer points into world points. The host gives pointer points in world units, so
// a point stays where it is.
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
}
