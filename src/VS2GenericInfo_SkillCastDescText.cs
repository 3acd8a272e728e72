/*
 * For BaseSkill sources, reads the skill's XML info through SkillDefine and shows its localized
 * cast type after a localized label; other types clear the text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_SkillCastDescText : MonoBehaviour {

    private Text textName;
    void Awake()
    {
        textName = GetComponent<Text>();
    }
    public void MC_Show(VSGenericSource source)
    {
        if (source.type != VS2GenericSource.GenericType.BaseSkill)
        {
            textName.text = string.Empty;
        }
        else
        {
            string typeName;
            XmlElement info = null;
            XmlElement settingLevel1 = null;
            XmlElement settingLevel10 = null;
            XmlElement settingLevel10Plus = null;
            // The skill is selected by source.skillName, not source.name.
            SkillDefine.GetSkillInfo(source.skillName, out info, out settingLevel1, out settingLevel10, out settingLevel10Plus, out typeName);

            // Click is the fallback cast type passed in when reading the castType attribute.
            var castType = CibaXmlUtils.ReadAttrEnum(info, "castType", BaseSkill.CastType.Click);
            textName.text = CibaLocalization.GetUI("SkillCastType") + ": " + CibaLocalization.GetCore("SkillCastType", castType.ToString());
        }
    }
}
