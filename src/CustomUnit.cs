/*
 * Rebuilds an assembled unit from its saved doc and writes it back. Load names the unit, hangs a
 * new root slot under it, and plugs the warehouse part of Root into that slot. It then plugs each
 * Slot's part into the root part's slot of the same name, and recalculates once all parts are in.
 * Save writes the same elements from the current parts and hands the doc to the custom unit store
 * under customUnitId.
 */
using System.Xml;
using UnityEngine;

/// <summary>
/// A unit the player assembles in the editor, kept as a unit doc under the save path: its Info
/// name, the nick name the player gives it, and the warehouse ids of its main frame (Root) and of
/// the parts in its slots (Slot, by slot name).
/// </summary>
public class CustomUnit : AssembleUnit
{
    [HideInInspector]
    public int customUnitId;

    [HideInInspector]
    public string nickName = string.Empty;

    public void Load(int unitId, XmlDocument doc)
    {
        customUnitId = unitId;
        unitClass = UnitClass.Custom;
        unitName = CibaXmlUtils.ReadAttrStr((XmlElement)doc.SelectSingleNode("Unit/Info"), "name");
        nickName = CibaXmlUtils.ReadAttrStr((XmlElement)doc.SelectSingleNode("Unit/Data"), "nickName");

        rootSlot = new GameObject("RootSlot").AddComponent<Slot>();
        rootSlot.transform.SetParent(transform, false);
        rootSlot.slotEnable = PartSub.MainFrame;

        XmlElement root = (XmlElement)doc.SelectSingleNode("Unit/Root");
        rootPart = Part.CreateSinglePartForShow(VSWorldData.partWarehouse.Get(CibaXmlUtils.ReadAttrInt(root, "id")));
        rootPart.PlugIn(rootSlot);
        // The unit's size comes from the part definition of the root part, and is Small when the
        // definition gives none.
        unitSize = CibaXmlUtils.ReadAttrEnum<UnitSize>(PartDefine.GetPartNode(rootPart.name), "unitSize", UnitSize.Small);

        // The slots are collected once, after the root part is plugged in, so only slots present
        // at this point can be matched by name.
        Slot[] slots = rootPart.GetComponentsInChildren<Slot>();
        foreach (XmlElement e in root.SelectNodes("Slot"))
        {
            int partId = CibaXmlUtils.ReadAttrInt(e, "id");
            Slot slot = System.Array.Find(slots, one => one.name == CibaXmlUtils.ReadAttrStr(e, "slot"));
            // Save writes "0" for an empty slot, so an id of 0, a missing id and a slot name that
            // is not found are all skipped.
            if (partId > 0 && slot != null)
            {
                Part.CreateSinglePartForShow(VSWorldData.partWarehouse.Get(partId)).PlugIn(slot);
            }
        }
        Recalc();
    }

    public void Save()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement unit = doc.CreateElement("Unit");
        doc.AppendChild(unit);
        XmlElement info = doc.CreateElement("Info");
        info.SetAttribute("name", unitName);
        unit.AppendChild(info);
        XmlElement data = doc.CreateElement("Data");
        data.SetAttribute("nickName", nickName);
        unit.AppendChild(data);
        XmlElement root = doc.CreateElement("Root");
        root.SetAttribute("id", rootPart.id.ToString());
        unit.AppendChild(root);
        foreach (Slot slot in rootPart.GetComponentsInChildren<Slot>())
        {
            XmlElement e = doc.CreateElement("Slot");
            e.SetAttribute("slot", slot.name);
            e.SetAttribute("id", slot.partPlugin == null ? "0" : slot.partPlugin.id.ToString());
            root.AppendChild(e);
        }
        VSWorldData.customUnit.SaveUnitDoc(customUnitId, doc);
    }
}
