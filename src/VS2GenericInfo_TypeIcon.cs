/*
 * Puts an icon on this Image for the kind of item the broadcast source is, and on click shows a
 * localized popup naming that kind. MC_Show keeps the source for OnClick, hides the image for an
 * empty source, and loads a sprite from Resources by type, choosing a unit's icon by its defence
 * type; a failed load falls back to a generic unknown icon. The click handler is added in Awake
 * only when a Button sits on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class VS2GenericInfo_TypeIcon : VSGenericInfo_Clickable {

    private VS2GenericSource _source;

    private void Awake() {
        if (GetComponent<Button>() != null) {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }
    }

    public void MC_Show(VS2GenericSource source) {
        this._source = source;
        if (source.isEmpty) {
            GetComponent<Image>().enabled = false;
            return;
        } else {
            GetComponent<Image>().enabled = true;
        }

        if (source.type == GenericType.Unit) {
            DefenceType defenceType = source.unit.defenceType;
            // The enum value's name becomes the file name, so each defence type needs a sprite of
            // the same name under GUI/TypeIcon.
            string path = "GUI/TypeIcon/" + defenceType;
            GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        } else if (source.type == GenericType.Turret) {
            string path = "GUI/TypeIcon/Turret";
            GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        } else if (source.type == GenericType.BaseSkill) {
            string path = "GUI/TypeIcon/BaseSkill";
            GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        } else if (source.type == GenericType.Base) {
            string path = "GUI/TypeIcon/Base";
            GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        } else if (source.type == GenericType.CustomUnit) {
            string path = "GUI/TypeIcon/Super";
            GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        }

        // Resources.Load returns null when no sprite exists at the path, so a defence type without
        // its own icon ends up here. A type matched by none of the branches keeps the sprite the
        // image already had.
        if (GetComponent<Image>().sprite == null) {
            GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown");
        }
    }

    public void OnClick() {
        // An empty source shows no icon, so a click on it gives neither the sound nor a popup.
        if (_source.isEmpty) {
            return;
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);

        // Base has an icon but no branch here, so clicking a base's icon only plays the sound.
        if (_source.type == GenericType.Unit) {
            CibaPopupTextWindow.ShowMsg(CibaLocalization.FormatUI("UnitType_" + _source.unit.defenceType), transform.position);
        } else if (_source.type == GenericType.BaseSkill) {
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetUI("GenericType_BaseSkill"), transform.position);
        } else if (_source.type == GenericType.Turret) {
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetUI("GenericType_Turret"), transform.position);
        } else if (_source.type == GenericType.CustomUnit) {
            CibaPopupTextWindow.ShowMsg(CibaLocalization.FormatUI("UnitType_Super"), transform.position);
        }
    }
}
