/*
 * Toggle for one fragment type in the warehouse filter bar. It counts as selected when the view's
 * filter holds this type, either directly or as a part sub-type converted to a fragment type.
 * Clicking a selected button clears the type with `_Error`; clicking any other selects its type.
 * Init sets whether filtering can be changed, and that setting also decides the highlight and the
 * icon brightness.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartWarehousePartTypeFilterButton : MonoBehaviour
{
    public PartFragmentType type;

    private PartWarehouseView _view;
    private Image _icon;
    public Image _image;
    private Button _button;

    bool enableFilter;

    // Use this for initialization
    void Awake()
    {
        _icon = transform.GetChild(0).GetComponent<Image>();
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnClick);
        // Dimmed look used before Init. Multiplying Color.white also scales alpha, so the icon
        // turns more transparent as well as darker.
        _icon.color = Color.white * 0.3f;
    }

    public void Init(PartWarehouseView view,bool enable)
    {
        _view = view;
        enableFilter = enable;

        _button.interactable = enableFilter;


        UpdateState();
    }

    public void UpdateState()
    {
        // Four looks. Selected and enabled: highlight on, full white. Selected and disabled: no
        // highlight, 0.85. Unselected and enabled: 0.7. Unselected and disabled: 0.3.
        if(_view.filter.partFType == type ||
            PartFragmentTypeHelper.SubToFragmentType(_view.filter.partEnable) == type)
        {
            if (enableFilter)
            {
                _image.gameObject.SetActive(true);
                _icon.color = Color.white;
            }
            else
            {
                _image.gameObject.SetActive(false);
                _icon.color = Color.white * 0.85f;
            }
        }
        else
        {
            if (enableFilter)
            {
                _image.gameObject.SetActive(false);
                _icon.color = Color.white * 0.7f;
            }
            else
            {
                _image.gameObject.SetActive(false);
                _icon.color = Color.white * 0.3f;
            }
        }
    }

    public void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
        // ChangeFilter also resets the sub-type, so after either click only the fragment type
        // decides selection.
        if (_view.filter.partFType == type ||
            PartFragmentTypeHelper.SubToFragmentType(_view.filter.partEnable) == type)
            _view.ChangeFilter(PartFragmentType._Error);
        else
            _view.ChangeFilter(type);
    }
}
