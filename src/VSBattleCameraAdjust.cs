using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class VSBattleCameraAdjust : MonoBehaviour
{
    public float cameraPosY1 = -315f;
    public float pixelsPerMeter1 = 0.4f;
    public float cameraPosY2 = -350f;
    public float pixelsPerMeter2 = 0.35f;

    public void Set(tk2dCamera camera)
    {
        Rect safeArea = Screen.safeArea;
        var cameraSetting = camera.CameraSettings;
        if (Screen.height / (float)Screen.width < 2)
        {
            // 标准屏
            cameraSetting.orthographicPixelsPerMeter = pixelsPerMeter1;
            if (camera.GetComponent<BattleCamera>())
                camera.GetComponent<BattleCamera>().InitPosition(new Vector3(0, cameraPosY1, camera.transform.position.z));
            cameraSetting.rect = new Rect(0, 0, 1, 1);
        }
        else
        {
            // 长屏
            cameraSetting.orthographicPixelsPerMeter = pixelsPerMeter2;
            if (camera.GetComponent<BattleCamera>())
                camera.GetComponent<BattleCamera>().InitPosition(new Vector3(0, cameraPosY2, camera.transform.position.z));

            Rect rect = new Rect();
            rect.x = safeArea.x / Screen.width;
            rect.y = safeArea.y / Screen.height;
            rect.width = safeArea.width / Screen.width;
            rect.height = safeArea.height / Screen.height;
            cameraSetting.rect = rect;
        }
    }

    void Awake()
    {
        Set(GetComponent<tk2dCamera>());
    }
}
