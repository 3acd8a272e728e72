/*
 * Shows the build skill point cost from the unit's VSUnitConfig for Unit sources that are
 * skill-point units, optionally after a localized label. The optional icon is shown only in that
 * case. Empty sources and all other cases clear the text and hide the icon.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_SkillPointText : MonoBehaviour {
    public bool showLabel;
    public GameObject iconLabel;
    private Text textValue;
    void Awake()
    {
        textValue = GetComponent<Text>();
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            textValue.text = string.Empty;
            if (iconLabel != null)
            {
                iconLabel.SetActive(false);
            }
        }
        else
        {
            // This is the complement of the build point display, which handles units whose
            // isSkillPointUnit is false.
            if (source.type == VS2GenericSource.GenericType.Unit && source.isSkillPointUnit)
            {
                VSUnitConfig vSUnitConfig = VSUnitConfigDefine.Get(source.name);
                if (showLabel)
                {
                    textValue.text = CibaLocalization.Get("SkillPoint") + " " + vSUnitConfig.buildSkillPoint;
                }
                else
                {
                    textValue.text = vSUnitConfig.buildSkillPoint.ToString();
                }
                if (iconLabel != null)
                {
                    iconLabel.SetActive(true);
                }
            }
            else
            {
                textValue.text = string.Empty;
                if (iconLabel != null)
                {
                    iconLabel.SetActive(false);
                }
            }
        }
    }
}
