/*
 * Shows the display name of a source. Skills use their localized core Skill name and turrets their
 * core Unit name. Other types first try a UnitAgent entry for the unit's unitName and fall back to
 * the core Unit name of the source.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_NameText : MonoBehaviour {
    private Text textName;
    void Awake()
    {
        textName = GetComponent<Text>();
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == VS2GenericSource.GenericType.BaseSkill)
        {
            textName.text = CibaLocalization.GetCore("Skill", source.name);
        }
        else if (source.type == VS2GenericSource.GenericType.Turret)
        {
            textName.text = CibaLocalization.GetCore("Unit", source.name);
        }
        else
        {
            string unitName = CibaLocalization.GetEmptyIfNull(2, "UnitAgent", source.unit.unitName);
            // An empty result means no UnitAgent name was found, so the core name is used instead.
            if (unitName == string.Empty)
            {
                textName.text = CibaLocalization.GetCore("Unit", source.name); 
            }
            else
            {
                textName.text = unitName;
            }
        }
    }
}
