/*
 * Turns XML unit templates loaded from Resources into saved custom units. Init parses every text
 * asset under the template folder once and keys each document by asset name. CreateUnit needs Init
 * to have run: it deep-clones the named template, creates a warehouse part for each Root or Slot
 * element, writes the new part ids into the copy and saves the copy as a new unit.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;

public class CustomUnitTemplateDefine {

    /// <summary>
    /// Template documents keyed by asset name; null until Init runs, which is also how Init detects
    /// a second call.
    /// </summary>
    static Dictionary<string, XmlDocument> _dict;

    public static void Init() {
        if (_dict != null) { return; }

        _dict = new Dictionary<string, XmlDocument>();

        var path = "Data/Define/CustomUnitTemplate";

        //txt 文件用于加载
        TextAsset[] assetArray = Resources.LoadAll<TextAsset>(path);

        // An asset that fails to parse, or whose name is already a key (Dictionary.Add throws), is
        // logged and skipped, so the others still load.
        foreach (TextAsset asset in assetArray) {
            try {
                XmlDocument doc = new XmlDocument();
                MemoryStream ms = new MemoryStream(asset.bytes);
                doc.Load(ms);

                _dict.Add(asset.name, doc);
            }
            catch (System.Exception e) {
                Debug.LogError("Load " + asset.name + " failed" + e.Message);
            }
        }
    }

    /// <summary>
    /// An unknown name returns without taking an id or touching the warehouse.
    /// </summary>
    public static void CreateUnit(string name) {
        if (!_dict.ContainsKey(name)) {
            return;
        }

        // The edits below land on this deep copy, so the cached template stays unchanged for the
        // next unit.
        XmlDocument doc = (XmlDocument)_dict[name].CloneNode(true);

        XmlElement elInfo = (XmlElement)doc.SelectSingleNode("Unit/Info");
        string unitName = CibaXmlUtils.ReadAttrStr(elInfo, "name");
        // An empty name is logged and replaced by the template key, which then serves as the
        // localization key below.
        if (unitName == string.Empty) {
            Debug.LogError("CustomUnitTemplateDefine [" + name + "] Info.name is empty");
            unitName = name;
        }

        XmlElement elData = (XmlElement)doc.SelectSingleNode("Unit/Data");
        elData.SetAttribute("nickName", CibaLocalization.GetCore("AssembleUnit", unitName));

        // The id is taken before the parts are made so each part can point its installOn at it.
        int unitId = VSWorldData.customUnit.GenUnitId();

        //建筑装建需求：1非系统零控件，2具备生成1个位置控件，3设为蓝图保存为单独unit的root最好
        XmlNodeList nodeList = doc.SelectNodes("//Root|//Slot");
        // Each Root or Slot element at any depth names one part.
        foreach (var node in nodeList) {
            XmlElement elPart = (XmlElement)node;
            string partName = CibaXmlUtils.ReadAttrStr(elPart, "name");
            bool fromDesign = CibaXmlUtils.ReadAttrBool(elPart, "fromDesign");

            if (fromDesign) {
                PartData partData = PartDesign.CreatePartData(partName);
                if (partData != null) {
                    // AddPart updates the sale queue while installOn is still 0, so the new part
                    // may be queued as loose; InstallChanged below takes it back out. Passing
                    // false leaves the file write to the Save at the end.
                    VSWorldData.partWarehouse.AddPart(partData, false);
                    partData.installOn = unitId;

                    elPart.SetAttribute("id", partData.id.ToString());
                }
            }
            else {
                // If creation returns null, the element gets no id attribute.
                PartData partData = PartRandom.CreatePartQ0(partName);
                if (partData != null) {
                    VSWorldData.partWarehouse.AddPart(partData, false);
                    partData.installOn = unitId;

                    elPart.SetAttribute("id", partData.id.ToString());
                }
            }

            // The template-only attributes are dropped whether or not a part was made, so the
            // saved unit keeps only the id.
            elPart.RemoveAttribute("name");
            elPart.RemoveAttribute("fromDesign");
        }

        VSWorldData.customUnit.NewUnitAndSaveDoc(unitId, doc);
        // The parts are installed now, so any queued for sale while still loose leave the queue.
        VSWorldData.partWarehouse.InstallChanged();
        VSWorldData.partWarehouse.Save();
    }

}
