/*
 * A button that pops up a description in a fixed-width window placed from its own rect. MC_Show
 * only stores the text: the localized unit description of the source, or an empty string for
 * BaseSkill sources. The click then shows the stored text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class VS2GenericInfo_DescIcon : MonoBehaviour {
    private string infoStr;
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == VS2GenericSource.GenericType.BaseSkill)
        {
            infoStr = string.Empty;
        }
        else
        {
            infoStr = CibaLocalization.GetCore("UnitDesc", source.name);
        }
    }
    public void OnClick() 
    {
        var point = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2Int(0, 1), 50f);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
        CibaPopupFixWidthWindow.ShowMsg(infoStr, point);
    }
}
