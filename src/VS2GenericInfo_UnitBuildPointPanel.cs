/*
 * Shows a unit's build point cost either as up to three pip children or as text, depending on how
 * it compares with the unit's skill point cost; both values come from the unit config looked up by
 * name. Sources that are not plain units hide every child and clear the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_UnitBuildPointPanel : MonoBehaviour {
    public Text textBuildSkillPoint;

    private void Awake() {

    }

    public void MC_Show(VSGenericSource source) {
        if (source.type == GenericType.Unit) {
            _Show(source.unit.name);
        } else {
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            textBuildSkillPoint.text = string.Empty;
        }
    }

    private void _Show(string unitName) {
        int defaultPoint = VSUnitConfigDefine.Get(unitName).buildPoint;
        int plus = VSUnitConfigDefine.Get(unitName).buildSkillPoint;
        // Pips are shown only when the normal build point is above the skill point cost; otherwise
        // the skill point cost shows as text.
        if (defaultPoint > plus) {
            textBuildSkillPoint.text = string.Empty;
            // The first defaultPoint children are turned on and the rest off; for example, build
            // point 2 with skill cost 1 shows children 0 and 1 and hides child 2.
            if (transform.childCount == 3) {
                // A build point outside 1 to 3 logs an error and leaves the pips as they were.
                if (defaultPoint <= 0 || defaultPoint > 3) {
                    Debug.LogError("unit buidPoint not in [1,3]");
                    return;
                }

                int index = 0;
                for (; index < defaultPoint; index++) {
                    transform.GetChild(index).gameObject.SetActive(true);
                }

                for (; index < 3; index++) {
                    transform.GetChild(index).gameObject.SetActive(false);
                }
            } else {
                Debug.LogError("VSUnitBuildPointPanel childCount != 3");
            }
        }

        // Covers a skill cost at least as large as the build point; for example, build point 1
        // with skill cost 2 prints 2 followed by the fixed suffix, with all three pips hidden.
        if (defaultPoint <= plus) {
            textBuildSkillPoint.text = (plus) + "辐能";
            int index = 0;
            for (; index < 3; index++) {
                transform.GetChild(index).gameObject.SetActive(false);
            }
        }
    }
}
