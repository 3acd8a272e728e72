using UnityEngine;

/// <summary>
/// A star of the main-menu starfield, on depth layer 0, 1 or 2.
/// </summary>
public class VSStar : MonoBehaviour
{
    public int depthLayer;

    public void SetDepthLayer(int layer)
    {
        depthLayer = layer;
    }
}
