/*
 * Draws one warehouse grid cell, with a background image on this object and a frame image on its
 * first child. In Awake it creates a PartGridButton from a prefab and stretches it to fill the
 * cell. frameEnable dims or restores both images, and the other methods show, hide or refresh the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartWarehouseGridFrame : MonoBehaviour {
    public GameObject prefabPartGridButton;
    [HideInInspector]
    public PartGridButton partGridButton;
    protected Image imageBottom;
    protected Image imageFrame;
    protected Color colorBottom;
    protected Color colorFrame;

    /// <summary>
    /// Enabled cells use 60% alpha. Disabled cells use 15% and also hide the part button. The base
    /// colours are read from the images in Awake.
    /// </summary>
    public bool frameEnable {
        set {
            if (value) {
                imageFrame.color = CibaColor.Alpha(colorFrame, 0.6f);
                imageBottom.color = CibaColor.Alpha(colorBottom, 0.6f);
            } else {
                imageFrame.color = CibaColor.Alpha(colorFrame, 0.15f);
                imageBottom.color = CibaColor.Alpha(colorBottom, 0.15f);
                partGridButton.gameObject.SetActive(false);
            }
        }
    }

    void Awake() {
        // Read before the button is added, so child 0 is still the frame image.
        imageFrame = transform.GetChild(0).GetComponent<Image>();
        colorFrame = imageFrame.color;

        imageBottom = GetComponent<Image>();
        colorBottom = imageBottom.color;

        GameObject go = Instantiate(prefabPartGridButton);
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        go.transform.SetAsFirstSibling();
        partGridButton = go.GetComponent<PartGridButton>();
        RectTransform rt = partGridButton.transform as RectTransform;
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        
        if (partGridButton != null) {
            // Ends as the last sibling, so the button draws above the frame and background.
            partGridButton.transform.SetAsLastSibling();
        }
    }

    public void HidePartGrid() {
        partGridButton.gameObject.SetActive(false);
    }

    public PartGridButton ShowPartGrid() {
        partGridButton.gameObject.SetActive(true);
        return partGridButton;
    }

    public void Refresh() {
        // Inactive buttons are skipped.
        if (partGridButton.gameObject.activeSelf) {
            partGridButton.Refresh();
        }
    }
}
