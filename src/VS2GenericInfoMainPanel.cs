/*
 * Shows the info panel for one item. Show stores the source, rebuilds the operation buttons from
 * the given infos, and broadcasts MC_Show to this object and its children so each component with
 * that handler redraws. A custom unit is broadcast as its AssembleUnit instead of the source.
 * Refresh repeats only the broadcast.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfoMainPanel : MonoBehaviour {
    public VS2GenericOperButtonList buttonList;

    [HideInInspector]
    public VS2GenericSource source;

    public void Show(VS2GenericSource source, VS2GenericOperButtonInfo[] buttonInfos = null) {
        this.source = source;
        if (source.type != GenericType.CustomUnit) {
            buttonList.Show(this, buttonInfos);
            BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
        } else {
            buttonList.Show(this, buttonInfos);
            BroadcastMessage("MC_Show", source.unit as AssembleUnit, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Needs source from an earlier Show; the buttons keep whatever state their own checks last
    /// set.
    /// </summary>
    public void Refresh() {
        if (source.type != GenericType.CustomUnit) {
            BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
        } else {
            BroadcastMessage("MC_Show", source.unit as AssembleUnit, SendMessageOptions.DontRequireReceiver);
        }
    }
}
