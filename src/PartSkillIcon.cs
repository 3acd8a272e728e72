/*
 * Shows one skill as a clickable icon with its name, loading the sprite by skill name and falling
 * back to an unknown icon. On click it plays a sound and pops up the skill's info text above the
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartSkillIcon : MonoBehaviour {
    public Image imageIcon;
    public Text textName;
    string skillInfoStr;

    void Awake() {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Show(Part part, SkillInfo skillInfo) {
        string spriteName = "GUI/SkillIcon/" + skillInfo.name;
        imageIcon.sprite = Resources.Load<Sprite>(spriteName);
        if (imageIcon.sprite == null) {
            imageIcon.sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown");
        }
        textName.text = skillInfo.ToNameText();
        skillInfoStr = skillInfo.ToInfoText(true);
    }

    public void OnClick() {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);
        Vector3[] corners = new Vector3[4];
        (transform as RectTransform).GetWorldCorners(corners);

        // corners[1] and corners[2] are the top-left and top-right corners, so their midpoint is
        // the top centre, raised by 40 units.
        CibaPopupFixWidthWindow.ShowMsg(skillInfoStr, (corners[1] + corners[2]) / 2 + new Vector3(0, 40, 0));
    }
}
