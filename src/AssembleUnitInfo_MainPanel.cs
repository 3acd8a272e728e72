/*
 * Passes a unit to MC_Show on this object and all its children, skipping any without that method.
 */
using UnityEngine;
using CibaEvents;

public class AssembleUnitInfo_MainPanel : MonoBehaviour
{
    public void Show(AssembleUnit unit)
    {
        BroadcastMessage("MC_Show", unit, SendMessageOptions.DontRequireReceiver);
    }
}
