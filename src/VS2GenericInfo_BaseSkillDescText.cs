/*
 * For a BaseSkill source, builds a SkillInfo the same way as the cooldown text and writes its
 * unlabelled info text; other types leave the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BaseSkillDescText : MonoBehaviour {
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == VS2GenericSource.GenericType.BaseSkill)
        {
            var virtualLevel = new VirtualPartLevel(source.levelBase, source.starBase, null); 
            var info = new SkillInfo(source.name, virtualLevel, VSWorldData.driver.GetLevelUpValue(source.name), 0);
            GetComponent<Text>().text = info.ToInfoText(false);
        }
    }
}
