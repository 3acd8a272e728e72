/*
 * Shows a secondary name line: the localized type name for BaseSkill and Turret sources, and the
 * source's localized core Unit name for all other types.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_Name2Text : MonoBehaviour {
    private Text textName;
    void Awake()
    {
        textName = GetComponent<Text>();
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == VS2GenericSource.GenericType.BaseSkill)
        {
            textName.text = CibaLocalization.Get("GenericType", "BaseSkill");
        }
        else if(source.type == VS2GenericSource.GenericType.Turret)
        {
            textName.text = CibaLocalization.Get("GenericType", "Turret");
        }
        else
        {
            textName.text = CibaLocalization.GetCore("Unit", source.name);
        }
    }
}
