/*
 * Fills child slots with one skill icon per entry of the unit Part's skill list, in list order,
 * and hides the leftover slots. Sources that are not units, turrets or bases hide every slot.
 */
using UnityEngine;

public class VS2GenericInfo_UnitSkillPanel : MonoBehaviour {
    public void Show(Unit unit) {
        Part part = unit.GetComponent<Part>();
        int index = 0;
        foreach (var skill in part.skillInfoList.skillInfos) {
            this.transform.GetChild(index).gameObject.SetActive(true);
            transform.GetChild(index).GetComponent<VS2GenericInfo_UnitSkillIcon>().Init(unit, skill);
            index++;
            // Once every child holds a skill, the loop stops, so skills beyond the child count are
            // not shown.
            if (index >= transform.childCount) {
                break;
            }
        }

        for (; index < transform.childCount; index++) {
            this.transform.GetChild(index).gameObject.SetActive(false);
        }
    }

    public void MC_Show(VS2GenericSource source) {
        if (source.type == GenericType.Turret || source.type == GenericType.Unit || source.type == GenericType.Base) {
            Show(source.unit);
        } else {
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
