/*
 * Describes which warehouse parts a view should list. Each constructor sets one criterion (part
 * sub type, fragment type or slot layer) and leaves the others at their unset values. GetParts
 * checks the criteria in a fixed order and asks the warehouse for the matching list, passing
 * onlyOnInstalled through.
 */
using System.Collections.Generic;

public struct PartViewFilter {
    public PartSub partEnable;
    public PartFragmentType partFType;
    public SlotLayer slotLayer;
    public bool onlyOnInstalled;

    public PartViewFilter(PartSub t, bool onlyOnInstalled = true) {
        partEnable = t;
        partFType = PartFragmentType._Error;
        this.onlyOnInstalled = onlyOnInstalled;
        this.slotLayer = SlotLayer.None;
    }

    public PartViewFilter(PartFragmentType t, bool onlyOnInstalled = true) {
        partEnable = PartSub._Error;
        partFType = t;
        this.onlyOnInstalled = onlyOnInstalled;
        this.slotLayer = SlotLayer.None;
    }

    public PartViewFilter(SlotLayer t, bool onlyOnInstalled = true) {
        partEnable = PartSub._Error;
        partFType = PartFragmentType._Error;
        this.onlyOnInstalled = onlyOnInstalled;
        this.slotLayer = t;
    }

    public bool noFilter {
        get {
            // True only when fragment type is _Error, sub type is 0 and slot layer is None.
            return partFType == PartFragmentType._Error && partEnable == 0 && slotLayer == SlotLayer.None;
        }
    }

    public List<PartData> GetParts() {
        List<PartData> l;
        // The checks run in order: every part when nothing is set, then sub type if nonzero, then
        // fragment type if not _Error, then slot layer if not None.
        if (partFType == PartFragmentType._Error && partEnable == 0 && slotLayer == SlotLayer.None) {
            l = VSWorldData.partWarehouse.GetAllPartData(onlyOnInstalled);
        } else if (partEnable != 0) {
            l = VSWorldData.partWarehouse.GetSubData(partEnable, onlyOnInstalled);
        } else if (partFType != PartFragmentType._Error) {
            l = VSWorldData.partWarehouse.GetFragmentTypeData(partFType, onlyOnInstalled);
        } else if (slotLayer != SlotLayer.None) {
            // Each slot layer maps to the sub types that fit it: weapon to heavy and light
            // weapons, defence to the three armor sides and the shield generator, and each module
            // layer to its single sub type. Any other layer yields an empty list.
            switch (slotLayer) {
            case SlotLayer.Weapon:
                l = VSWorldData.partWarehouse.GetSubData(new PartSub[] { PartSub.WeaponHeavy, PartSub.WeaponLight }, onlyOnInstalled);
                break;
            case SlotLayer.Defence:
                l = VSWorldData.partWarehouse.GetSubData(new PartSub[] { PartSub.ArmorBack, PartSub.ArmorLeft, PartSub.ArmorRight, PartSub.ShieldGen }, onlyOnInstalled);
                break;
            case SlotLayer.ModuleSkill:
                l = VSWorldData.partWarehouse.GetSubData(PartSub.ModuleSkill, onlyOnInstalled);
                break;
            case SlotLayer.Module:
                l = VSWorldData.partWarehouse.GetSubData(PartSub.ModuleNormal, onlyOnInstalled);
                break;
            default:
                l = new List<PartData>();
                break;
            }
        } else {
            // A fresh empty list rather than null, so callers can iterate the result without a
            // check.
            l = new List<PartData>();
        }
        return l;
    }
}
