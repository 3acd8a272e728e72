/*
 * Lists a part's skills as pooled icons in a vertical layout and returns how tall the list became,
 * which PartInfoPanel adds to its base height. Init must run first, because it reads the layout
 * spacing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartSkillListPanel : MonoBehaviour {
    public GameObject prefabSkillIcon;
    float space;

    void Awake() {
        for (int i = transform.childCount - 1; i >= 0; i--) {
            CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
        }
    }

    public float Init() {
        space = GetComponent<VerticalLayoutGroup>().spacing;
        return (transform as RectTransform).rect.height;
    }

    public float Show(Part part) {
        for (int i = transform.childCount - 1; i >= 0; i--) {
            CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
        }
        float height = 0;
        foreach (SkillInfo skillInfo in part.skillInfoList.skillInfos) {
            GameObject go = CibaGameObjectPool.Get(prefabSkillIcon);
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.GetComponent<PartSkillIcon>().Show(part, skillInfo);
            // Each icon adds its height plus the spacing, e.g. three 50-high icons with spacing 10
            // give 180.
            height += (go.transform as RectTransform).rect.height;
            height += space;
        }
        RectTransform rt = transform as RectTransform;
        // Keeps the top edge and moves the bottom so the rect is exactly that height.
        rt.offsetMin = new Vector2(rt.offsetMin.x, rt.offsetMax.y - height);

        return height;
    }
}
