/*
 * For a BaseSkill source, builds a SkillInfo from the source's base level and star plus the
 * driver's level-up value, and shows its cooldown text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BaseSkillCooldownText : MonoBehaviour {
    public bool showLabel;
    public void MC_Show(VS2GenericSource source)
    {
        // Other source types leave the previous text in place.
        if (source.type == VS2GenericSource.GenericType.BaseSkill)
        {
            var virtualLevel = new VirtualPartLevel(source.levelBase, source.starBase, null);
            var info = new SkillInfo(source.name, virtualLevel, VSWorldData.driver.GetLevelUpValue(source.name), 0);
            GetComponent<Text>().text = info.ToCDText(showLabel);
        }
    }
}
