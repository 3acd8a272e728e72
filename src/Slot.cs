using UnityEngine;

/// <summary>
/// A place on a main frame that takes one part of the sub slotEnable. Its layer follows that sub;
/// a weapon slot's range (an arc of range degrees around rotate) can be shown by the SlotRangeShow
/// beneath it.
/// </summary>
public class Slot : MonoBehaviour
{
    public PartSub slotEnable;

    /// <summary>
    /// Where the editor lists the slot on the Overall layer.
    /// </summary>
    public SlotShowPosition showPosition;

    public float range = 90f;

    public float rotate;

    [HideInInspector]
    public Part partPlugin;

    SlotRangeShow _rangeShow;

    void Awake()
    {
        _rangeShow = GetComponentInChildren<SlotRangeShow>(true);
        if (_rangeShow != null)
        {
            _rangeShow.Init(this);
        }
    }

    static SlotLayer _GetLayer(PartSub sub)
    {
        switch (sub)
        {
        case PartSub.WeaponHeavy:
        case PartSub.WeaponLight:
            return SlotLayer.Weapon;
        case PartSub.ModuleNormal:
            return SlotLayer.Module;
        case PartSub.ModuleSkill:
            return SlotLayer.ModuleSkill;
        case PartSub.ShieldGen:
        case PartSub.ArmorLeft:
        case PartSub.ArmorRight:
        case PartSub.ArmorBack:
            return SlotLayer.Defence;
        default:
            return SlotLayer.None;
        }
    }

    /// <summary>
    /// Every slot shows on the Overall layer, and on the layer of its sub.
    /// </summary>
    public bool ShowInLayer(SlotLayer layer)
    {
        return layer == SlotLayer.Overall || layer == _GetLayer(slotEnable);
    }

    public void ShowRange()
    {
        if (_rangeShow != null)
        {
            _rangeShow.Show();
        }
    }

    public void HideRange(bool fade)
    {
        if (_rangeShow != null)
        {
            _rangeShow.Hide(fade);
        }
    }
}
