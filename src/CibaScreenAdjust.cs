/*
 * Fits a UI panel or a tk2d camera to the device's safe area, and picks how a CanvasScaler weighs
 * width against height. Awake sets the scaler's match from the screen aspect. Start then either
 * narrows a tk2d camera's viewport to the normalized safe rectangle, or insets the RectTransform's
 * offsets to the safe area and turns on a RectMask2D so children are clipped to it. Both methods
 * find the scaler in the same order: the assigned field, then the parent, then any scaler in the
 * scene. With ExecuteInEditMode these steps also run in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CibaScreenAdjust : MonoBehaviour {

    public CanvasScaler canvasScaler = null;
    public bool adjustMatch = true;
    public float orthographicPixelsPerMeter = 0.5f;

    void Awake()
    {
        // Only objects with a RectTransform touch the scaler; others skip this step entirely.
        if (GetComponent<RectTransform>())
        {
            RectTransform _rectTransform = GetComponent<RectTransform>();
            if (canvasScaler == null)
            {
                canvasScaler = transform.parent.GetComponent<CanvasScaler>();
            }
            if (canvasScaler == null)
            {
                canvasScaler = FindObjectOfType<CanvasScaler>();
            }

            // The casts keep the ratio fractional. Screens taller than 2:1 lean partly toward
            // width: 1080x2340 gives 2.17 and so 0.4, while 1080x1920 gives 1.78 and stays fully
            // on height (1).
            if ((float)Screen.height / (float)Screen.width > 2 && adjustMatch)
            {
                canvasScaler.matchWidthOrHeight = 0.4f;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 1;
            }
        }
    }

	// Use this for initialization
	void Start () {
        Rect safeArea = Screen.safeArea;

        if (GetComponent<tk2dCamera>() != null)
        {
            Rect safeAreaInNormalize = new Rect();
            // Dividing by the screen size gives the 0..1 viewport rect the camera expects; a
            // full-screen safe area yields (0,0,1,1).
            safeAreaInNormalize.x = safeArea.x / Screen.width;
            safeAreaInNormalize.y = safeArea.y / Screen.height;

            safeAreaInNormalize.width = safeArea.width / Screen.width;
            safeAreaInNormalize.height = safeArea.height / Screen.height;

            tk2dCameraSettings s = GetComponent<tk2dCamera>().CameraSettings;
            s.rect = safeAreaInNormalize;

            // Scales pixels-per-meter by the safe height fraction, e.g. 0.5 with 2280 of 2400 rows
            // gives 0.475.
            s.orthographicPixelsPerMeter = orthographicPixelsPerMeter * safeArea.height / Screen.height;
        }

		if(GetComponent<RectTransform>())
        {
            RectTransform _rectTransform = GetComponent<RectTransform>();
            if (canvasScaler == null)
            {
                canvasScaler = transform.parent.GetComponent<CanvasScaler>();
            }
            if (canvasScaler == null)
            {
                canvasScaler = FindObjectOfType<CanvasScaler>();
            }

            Vector2 _original_ScreenPoint_to_RectTransform;
            // A null camera maps screen points as for a screen-space overlay canvas; the screen
            // origin in parent space is the base the lower inset is measured from.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform.parent as RectTransform, new Vector2(0, 0), (Camera)null, out _original_ScreenPoint_to_RectTransform);
            Vector2 _lowerLeft_RectTransform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform.parent as RectTransform, safeArea.min, (Camera)null, out _lowerLeft_RectTransform);
            Vector3 _lowerLeft_ToWorld;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTransform.parent as RectTransform, safeArea.min, (Camera)null, out _lowerLeft_ToWorld);
            Vector2 _upperRight_RectTransform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform.parent as RectTransform, safeArea.max, (Camera)null, out _upperRight_RectTransform);
            Vector2 _max_ScreenPoint_to_RectTransform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform.parent as RectTransform, new Vector2(Screen.width, Screen.height), (Camera)null, out _max_ScreenPoint_to_RectTransform);

            // Offsets are relative to the anchors, so when the anchors span the whole parent these
            // differences inset the rect exactly to the safe area; a notch at the top makes
            // offsetMax negative.
            _rectTransform.offsetMin = _lowerLeft_RectTransform - _original_ScreenPoint_to_RectTransform;
            _rectTransform.offsetMax = _upperRight_RectTransform - _max_ScreenPoint_to_RectTransform;

            // The mask is added only once and then enabled, in case it had been switched off.
            if (gameObject.GetComponent<RectMask2D>() == null)
            {
                gameObject.AddComponent<RectMask2D>();
            }
            gameObject.GetComponent<RectMask2D>().enabled = true;
        }
	}
}
