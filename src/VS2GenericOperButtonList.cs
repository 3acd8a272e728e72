/*
 * Rebuilds the operation buttons under this object. Awake destroys any children named
 * GenericOperButton left in the layout. Each Show returns the current buttons to the pool, takes
 * one pooled prefab per info, and then moves the other children after the buttons so the buttons
 * come first.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericOperButtonList : MonoBehaviour {
    public GameObject prefabOperButton;

    private Color _orginTitleColor = Color.white;

    private void Awake() {
        // Walks backwards so removing a child can't shift the indices still to be visited.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            if (transform.GetChild(i).name == "GenericOperButton") {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }
    }

    public void Show(VS2GenericInfoMainPanel panelInfo, VS2GenericOperButtonInfo[] buttonInfos) {
        // Buttons are found by name, so pooled instances must carry the name GenericOperButton for
        // the next Show to free them.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            if (transform.GetChild(i).name == "GenericOperButton") {
                CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
            }
        }

        if (buttonInfos != null) {
            for (int i = 0; i < buttonInfos.Length; ++i) {
                GameObject obj = CibaGameObjectPool.Get(prefabOperButton);
                obj.transform.SetParent(this.transform);
                obj.transform.localScale = Vector3.one;
                if (obj != null) {
                    obj.GetComponent<VS2GenericOperButton>().Show(panelInfo, buttonInfos[i]);
                }
            }
        }

        // Walking from the end and moving each non-button child to the end reverses the order of
        // those children, e.g. A, B, buttons becomes buttons, B, A.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            if (transform.GetChild(i).name != "GenericOperButton") {
                transform.GetChild(i).SetAsLastSibling();
            }
        }
    }
}
