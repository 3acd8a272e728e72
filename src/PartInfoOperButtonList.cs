/*
 * Rebuilds the column of operation buttons for a part info panel. Every existing child goes back
 * to the object pool, then one pooled button per info entry is parented here, reset to unit scale
 * and shown with the panel and its info. A null array just leaves the list empty.
 */
using UnityEngine;

public class PartInfoOperButtonList : MonoBehaviour {
    public GameObject prefabPartOperButton;

    Color _orginTitleColor = Color.white;

    private void Awake() {
    }

    public void Show(PartInfoPanel panelPartInfo, PartInfoOperButtonInfo[] buttonInfos) {
        for (int i = transform.childCount - 1; i >= 0; i--) {
            CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
        }
        if (buttonInfos != null) {
            for (int i = 0; i < buttonInfos.Length; i++) {
                GameObject operButton = CibaGameObjectPool.Get(prefabPartOperButton);
                operButton.transform.SetParent(transform);
                operButton.transform.localScale = Vector3.one;

                if (operButton != null) {
                    operButton.GetComponent<PartInfoOperButton>().Show(panelPartInfo, buttonInfos[i]);
                }
            }
        }
    }
}
