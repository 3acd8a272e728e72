/*
 * Shows the tips object only for a non-empty source that is not yet in the fleet and whose
 * research is ready.
 */
using UnityEngine;

public class VS2GenericInfo_UnlockTips : MonoBehaviour {
    public GameObject tips;

    public void MC_Show(VS2GenericSource source) {
        if (source.isEmpty || source.isInFleet) {
            tips.SetActive(false);
            return;
        }

        bool isReady = VSWorldData.reserach.IsResearchReady(source.name);
        tips.SetActive(isReady);
    }
}
