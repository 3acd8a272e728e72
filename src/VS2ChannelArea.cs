using UnityEngine;

/// <summary>
/// A lane's drop area, shown while a unit or skill is dragged; a drop on it picks its lane.
/// </summary>
public class VS2ChannelArea : MonoBehaviour
{
    [HideInInspector]
    public int channelIdx;

    public SpriteRenderer spriteArea;
    public Color colorNormal = new Color(1f, 1f, 1f, 0.2f);
    public Color colorHighlight = new Color(0f, 1f, 0f, 0.4f);

    public void Show()
    {
        gameObject.SetActive(true);
        Highlight(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Highlight(bool on)
    {
        spriteArea.color = on ? colorHighlight : colorNormal;
    }
}
