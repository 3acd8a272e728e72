/// <summary>
/// How a sprite animation's alpha runs from its start to its end.
/// </summary>
[System.Serializable]
public class TransparentRamp
{
    public float startAlpha = 1f;
    public float endAlpha = 1f;

    public float Evaluate(float t)
    {
        return UnityEngine.Mathf.Lerp(startAlpha, endAlpha, t);
    }
}
