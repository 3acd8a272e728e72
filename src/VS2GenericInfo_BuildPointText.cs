/*
 * Shows a unit's build point cost from its VSUnitConfig, looked up by the source name. This
 * happens only for Unit sources that are not skill-point units, and only then is the optional icon
 * shown. Empty sources and every other case clear the text and hide the icon.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BuildPointText : MonoBehaviour {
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
            // isSkillPointUnit splits units between this build point display and the skill point
            // display, so for a non-empty Unit exactly one of the two shows a value.
            if (source.type == VS2GenericSource.GenericType.Unit && !source.isSkillPointUnit)
            {
                VSUnitConfig vSUnitConfig = VSUnitConfigDefine.Get(source.name);
                if (showLabel)
                {
                    textValue.text = CibaLocalization.Get("BuildPoint") + " " + vSUnitConfig.buildPoint;
                }
                else
                {
                    textValue.text = vSUnitConfig.buildPoint.ToString();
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
