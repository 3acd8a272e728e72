/*
 * A clickable skill icon. Init loads the sprite named after the skill and caches the skill's info
 * text. A click plays the button sound and shows that text in a fixed-width popup placed relative
 * to this rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_UnitSkillIcon : VSGenericInfo_Clickable {

    public Image imageIcon;

    private string skillInfoStr;

    private void Awake() {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Init(Unit unit, SkillInfo skillInfo) {
        string path = "GUI/SkillIcon/" + skillInfo.name;
        imageIcon.sprite = Resources.Load<Sprite>(path);
        skillInfoStr = skillInfo.ToInfoText(true);
    }

    public void OnClick() {
        Vector2 clickPos = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, 1), 50);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);
        CibaPopupFixWidthWindow.ShowMsg(skillInfoStr, clickPos);
    }
}
