/*
 * Shows the lock image only for a non-empty item outside the fleet whose research is not yet
 * ready; empty sources, fleet items and ready research all hide it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfo_StateLock : MonoBehaviour {
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            GetComponent<Image>().enabled = true;
            if (source.isInFleet)
            {
                GetComponent<Image>().enabled = false;
            }
            else
            {
                bool ready = VSWorldData.reserach.IsResearchReady(source.name);
                GetComponent<Image>().enabled = !ready;
            }
        }
    }
}
