/*
 * Gives each make item frame a reference back to this view in Awake. OnEnable does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartFragmentMakeView : MonoBehaviour
{
    public PartFragmentMakeItemFrame[] panelMakeItem;//零件制造信息面板


    [HideInInspector]
    public bool isMakingPanelShown;

    void Awake()
    {
        for (int i = 0; i < panelMakeItem.Length; i++)
        {
            panelMakeItem[i].Init(this);
        }
    }

    void OnEnable()
    {
  
    }
}
