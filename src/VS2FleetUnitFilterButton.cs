/*
 * Toggle button for one unit-class filter: clicking an inactive button selects its filter, and
 * clicking the active one clears the filter to None. The button restyles itself from the shared
 * filter event, swapping colour and sprite. Its icon is full white when selected and 70%
 * otherwise. Clicks during a drag are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2FleetUnitFilterButton : MonoBehaviour
{
    public FleetUnitFilter filter;
    public Color colorActive;
    public Sprite spriteActive;
    public Color colorUnactive;
    public Sprite spriteUnactive;
    Image _icon;
    Image _image;
    Button _button;
    bool _active;

    void Awake()
    {
        _image = GetComponent<Image>();
        _icon = transform.GetChild(0).GetComponent<Image>();
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnClick);
        // Multiplying white by 0.3 scales alpha too, so the icon is 30% bright and 30% opaque
        // until the first filter event, which VS2FleetMain.Start sends.
        _icon.color = Color.white * 0.3f;
        VS2FleetUIEvent.onUnitFilterChange += OnUnitFilterChange;
    }

    void OnUnitFilterChange(FleetUnitFilter filter)
    {
        if (this.filter != filter)
        {
            _image.color = colorUnactive;
            _image.sprite = spriteUnactive;
            _icon.color = Color.white * 0.7f;
            _active = false;
        }
        else
        {
            _image.color = colorActive;
            _image.sprite = spriteActive;
            _icon.color = Color.white;
            _active = true;
        }
    }

    public void OnClick()
    {
        if (VS2FleetUIEvent.inDragging) return;

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (!_active)
        {
            VS2FleetUIEvent.ChangeUnitFilter(filter);
        }
        else
        {
            VS2FleetUIEvent.ChangeUnitFilter(FleetUnitFilter.None);
        }
    }
}
