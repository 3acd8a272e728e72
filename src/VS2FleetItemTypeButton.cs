/*
 * Tab button for one item category. It listens for the shared category change and, unless its own
 * category was chosen, dims its icon to half colour and hides its highlight. On click it asks for
 * its category. Clicks during a drag are ignored, and clicking the already active tab plays the
 * click sound but sends no event.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2FleetItemTypeButton : MonoBehaviour
{
    public GenericType itemType;
    public Image imageHighlight;
    public Image imageIcon;
    Color _colorOrign;
    bool _active = false;

    void Awake()
    {
        VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
        _colorOrign = imageIcon.color;
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnItemTypeChange(GenericType itemType)
    {
        if (this.itemType != itemType)
        {
            imageIcon.color = _colorOrign * 0.5f;
            imageHighlight.enabled = false;
            _active = false;
        }
        else
        {
            imageIcon.color = _colorOrign;
            imageHighlight.enabled = true;
            _active = true;
        }
    }

    void OnClick()
    {
        if (VS2FleetUIEvent.inDragging) return;

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (!_active)
        {
            VS2FleetUIEvent.ChangeItemType(itemType);
        }
    }
}
