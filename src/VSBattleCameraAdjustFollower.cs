using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class VSBattleCameraAdjustFollower : MonoBehaviour
{
    public VSBattleCameraAdjust main;

    void Awake()
    {
        main.Set(GetComponent<tk2dCamera>());
    }
}
