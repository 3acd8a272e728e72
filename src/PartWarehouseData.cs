/*
 * Keeps the player's part inventory as one id-keyed dictionary per PartSub, each saved to its own
 * file, next to files for the id counters, the sale queue and the capacity info. Load builds an
 * instance from those files, CalcMemoryData then rebuilds each part's sub and installOn from the
 * saved units, and AddPart and RemovePart change the inventory. After each of these changes
 * _UpdateDelete resizes a sale queue so it holds as many loose parts as exceed capacity, and
 * Refresh sells the queued parts whose time has passed. The listing methods return sorted views
 * that all share one result list.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;


//控件仓库数据文件夹
public class PartWarehouseData {
    /// <summary>
    /// Hours a queued part waits before Refresh sells it; GetDeleteLeftTimeRatio assumes the same
    /// single hour in its 60*60.
    /// </summary>
    const int deleteHours = 1;

    /// <summary>
    /// Indexed by (int)PartSub, so it is sized to hold every sub up to Guard; index 0 (_Error) is
    /// never loaded or saved.
    /// </summary>
    Dictionary_Id_PartData[] subParts = new Dictionary_Id_PartData[(int)PartSub.Guard + 1];
    /// <summary>
    /// Sale queue: part id to the time the part is due to be sold.
    /// </summary>
    PartDeleteData partDelete;
    /// <summary>
    /// Last index handed out in each sub, saved after every new id so numbering continues across
    /// sessions.
    /// </summary>
    PartId partId;
    PartWarhouseInfoData info;
    public const string dirPartWarehouse = "PartWarehouse";
    public const string filenamePartId = "PartId";
    public const string filenamePartDelete = "PartDelete";
    public const string filenamePartWarehouseInfo = "PartWarehouseInfo";

    //定义partID从10w开始，每10w为一类，partId为 PartSub*10w+index
    const int PART_ID_RANGE = 100000;

    public PartWarehouseData() {
    }

    /// <summary>
    /// Set to the frame on which Refresh last changed the data, and to -1 by CalcMemoryData.
    /// </summary>
    public int refreshFrame {
        get;
        private set;
    }

    public int capacity { 
        get { return info.capacity; }
    }

    /// <summary>
    /// Counts loose parts only (installOn 0), from WeaponHeavy up, and parts already queued for
    /// sale still count. _UpdateDelete compares this figure with capacity.
    /// </summary>
    public int count {
        get {
            int count = 0;

            for (PartSub ptsub = PartSub.WeaponHeavy; ptsub < PartSub.Guard + 1; ptsub++) {
                foreach (var part in subParts[(int)ptsub].Values) {
                    if (part.installOn == 0) {
                        count++;
                    }
                }
            }

            return count;
        }
    }
    public void AddCapacity(int count) {
        info.capacity += count;
    }

    void _SavePartId() {
        CibaXmlSerialize.SaveToSavePath(partId, filenamePartId);
    }

    void _SavePartDelete() {
        CibaXmlSerialize.SaveToSavePath(partDelete, filenamePartDelete);
    }

    void _SaveInfo() {
        CibaXmlSerialize.SaveToSavePath(info, filenamePartWarehouseInfo);
    }

    //保存
    public void Save() {
        // Writes every sub file, then the id counter, the sale queue and the info file.
        for (PartSub ptsub = PartSub.MainFrame; ptsub < PartSub.Guard + 1; ptsub++) {
            Dictionary_Id_PartData dict = subParts[(int)ptsub];
            CibaXmlSerialize.SaveToSavePath(dict, "PartWarehouse/" + ptsub.ToString());
        }

        CibaXmlSerialize.SaveToSavePath(partId, filenamePartId);
        CibaXmlSerialize.SaveToSavePath(partDelete, filenamePartDelete);
        CibaXmlSerialize.SaveToSavePath(info, filenamePartWarehouseInfo);
    }

    //保存某个part信息
    public void Save(PartData partData) {
        // Writes only the file of the part's sub; the sale queue and the id counter are not
        // written.
        Dictionary_Id_PartData dict = subParts[(int)partData.sub];

        CibaXmlSerialize.SaveToSavePath(dict, "PartWarehouse/" + partData.sub.ToString());
    }

    public void Save(PartSub partSub) {
        Dictionary_Id_PartData dict = subParts[(int)partSub];
        CibaXmlSerialize.SaveToSavePath(dict, "PartWarehouse/" + partSub.ToString());
    }

    /// <summary>
    /// Steps the sub's counter forward, wrapping at 100000, until the full id is free, then stores
    /// and saves the counter. Example: counter 41 with 300042 taken yields index 43 and id 300043.
    /// </summary>
    int _GenId(string partName) {
        //既然入库 这部分先行编码
        PartSub part_sub = PartDefine.GetSub(partName);
        Dictionary_Id_PartData dict = subParts[(int)part_sub];
        int nextId = partId.id[(int)part_sub];

        do {
            nextId = (nextId + 1) % PART_ID_RANGE;
        } while (dict.ContainsKey(nextId + PART_ID_RANGE * (int)part_sub));

        partId.id[(int)part_sub] = nextId;
        _SavePartId();

        return (nextId + PART_ID_RANGE * (int)part_sub);
    }

    public PartData Get(int id) {
        // Ids below 100000 map to _Error and are rejected, along with subs past Guard.
        PartSub part_sub = (PartSub)(id / PART_ID_RANGE );
        // Both an out-of-range id and an unknown one are logged and give null.
        if (part_sub < PartSub.MainFrame || PartSub.Guard < part_sub) {
            Debug.LogError("Invalid part id : " + id);
            return null;
        }

        Dictionary_Id_PartData dict = subParts[(int)part_sub];
        PartData part;
        if (dict.TryGetValue(id, out part)) {
            return part;
        }

        Debug.LogError("part id no found : " + id);
        return null;
    }

    
    public bool IsInDelete(int id) {
        return partDelete.ContainsKey(id);
    }
    public bool IsInDelete(PartData partData) {
        return partDelete.ContainsKey(partData.id);
    }

    /// <summary>
    /// The id must be in the queue. Gives 1 when the due time is unset or network time is
    /// unavailable; otherwise the share of the hour that has passed, e.g. 900 seconds left gives 1
    /// - 900/3600 = 0.75, and a part past due gives more than 1.
    /// </summary>
    public float GetDeleteLeftTimeRatio(int id) {
        System.DateTime leftDateTime = partDelete[id].timeDelete;
        if (leftDateTime.Year == NO_INIT_DATETIME.Year) {
            return 1f;
        }

        if (!CibaNetworkTime.isStateOK) {
            return 1f;
        }

        var ts = leftDateTime.Subtract(CibaNetworkTime.time);
        float leftSecond =  (float)ts.TotalSeconds;

        return 1 - leftSecond / (60*60);
    }

    public string GetDeleteLeftTimeText(int id) {
        // The id must be in the queue; the text is empty when the due time is unset or network
        // time is unavailable.
        System.DateTime leftDateTime = partDelete[id].timeDelete;
        if (leftDateTime.Year == NO_INIT_DATETIME.Year) {
            return string.Empty;
        }

        if (!CibaNetworkTime.isStateOK) {
            return string.Empty;
        }

        var ts = leftDateTime.Subtract(CibaNetworkTime.time);
        return CibaLocalization.FormatUI("Left", VSUtils.Duration(ts.Days, ts.Hours, ts.Minutes, ts.Seconds));

    }

    /// <summary>
    /// Marks a queue entry that got no due time because network time was unavailable; only its year
    /// is compared, and Refresh replaces it once time is available.
    /// </summary>
    static System.DateTime NO_INIT_DATETIME = new System.DateTime(1888, 8, 8);

    public void InstallChanged() {
        _UpdateDelete();
    }
    void _UpdateDelete() {
        // An installed part is no longer loose, so it leaves the queue before the queue is sized.
        bool isChanged = false;
        for (PartSub ptsub = PartSub.WeaponHeavy; ptsub < PartSub.Guard + 1; ptsub++) {
            foreach (PartData partData in subParts[(int)ptsub].Values) {
                if ((partData.installOn != 0) && partDelete.Remove(partData.id)) {
                    isChanged = true;
                }
            }
        }

        // The target queue size is the number of loose parts beyond capacity, never negative.
        // Example: capacity 10 with 13 loose parts gives 3.
        int onPartCount = count - capacity;
        if (onPartCount < 0) {
            onPartCount = 0;
        }

        // When too many are queued, entries leave in order of earliest due time, so those closest
        // to sale, and unset ones dated 1888, go first.
        if (partDelete.Count > onPartCount) {
            //取出最近要被delete的从in中移除
            __tmpSortDelete.Clear();
            foreach (PartDeleteItem delItem in partDelete.Values) {
                __tmpSortDelete.Add(delItem);
            }

            __tmpSortDelete.Sort((PartDeleteItem a, PartDeleteItem b) => {
                return a.timeDelete.CompareTo(b.timeDelete);
            });

            for (int i = 0; (partDelete.Count > onPartCount) && i < __tmpSortDelete.Count; ++i) {
                partDelete.Remove(__tmpSortDelete[i].id);
            }

            _SavePartDelete();
        }
        else if (partDelete.Count < onPartCount) {
            //取出部分不在in中的，将return移入delete
            __tmpSortPart.Clear();
            for (PartSub ptsub = PartSub.WeaponHeavy; ptsub < PartSub.Guard + 1; ptsub++) {
                Dictionary_Id_PartData dict = subParts[(int)ptsub];
                foreach (PartData partData in dict.Values) {
                    if ((partData.installOn == 0) && !IsInDelete(partData)) {
                        __tmpSortPart.Add(partData);
                    }
                }
            } 
            // Lowest quality first, then lowest valueRate, so the least valuable loose parts are
            // queued first. Example: with 1 queued and a target of 3, the two lowest are added.
            __tmpSortPart.Sort((PartData a, PartData b)=>{
                if (a.quality > b.quality) {
                    return 1;
                }
                else if (a.quality < b.quality) {
                    return -1;
                }

                return a.valueRate.CompareTo(b.valueRate);
            });


            // Without network time the entry gets the unset marker, and Refresh dates it later.
            System.DateTime timeDel = NO_INIT_DATETIME;
            if (CibaNetworkTime.isStateOK) {
                timeDel = CibaNetworkTime.time.AddHours(deleteHours);

            }
            for (int i = 0; (partDelete.Count < onPartCount) && (i < __tmpSortPart.Count); ++i) {
                partDelete.Add(__tmpSortPart[i].id, new PartDeleteItem {id=__tmpSortPart[i].id, timeDelete = timeDel});
            }

            _SavePartDelete();
        }
        else if (isChanged) {
            // The size is already right, but installed parts may have left the queue above, so the
            // file is still written.
            _SavePartDelete();
        }
    }

    public void Refresh() {
        // Does nothing without network time. The body first dates the unset entries and collects
        // the expired ids, and only then removes them in a second loop, because RemovePart edits
        // partDelete and a Dictionary cannot change while foreach enumerates it.
        if (CibaNetworkTime.isStateOK == false) {
            return;
        }

        _re.Update(1, () =>{
            bool isChanged = false;

            //触发delete时间到，将part自动remove
            __tmpAutoRemove.Clear();
            foreach (PartDeleteItem delItem in partDelete.Values) {
                if (delItem.timeDelete.Year == NO_INIT_DATETIME.Year) {   
                    delItem.timeDelete = CibaNetworkTime.time.AddHours(deleteHours);
                    isChanged = true;
                }
                else if (CibaNetworkTime.time >= delItem.timeDelete) {

                    __tmpAutoRemove.Add(delItem.id);
                    isChanged = true;
                }
            }

            for (int i = 0; i < __tmpAutoRemove.Count; ++i) {
                PartData partData = Get(__tmpAutoRemove[i]);
                //此part已经删除，检测到
                if (partData == null) {
                    // A queued id with no part behind it is only dropped from the queue, with no
                    // money paid.
                    partDelete.Remove(__tmpAutoRemove[i]);
                    continue;
                }

                // Without saving, RemovePart drops the queue entry, clears id and installOn and
                // reruns _UpdateDelete, which may queue another loose part; the full Save below
                // writes all of it.
                RemovePart(partData, false);
                int sellPrice = VSConst.GetPartSellMoney(partData);
                VSWorldData.account.Add(AccountType.Money, sellPrice, true);
            }

            // Only a change moves refreshFrame and triggers the full Save.
            if (isChanged) {
                refreshFrame = Time.frameCount;
                Save();
            }
        });
    }

    //初始化之后构造内存数据
    public void CalcMemoryData() {
        // Must run after Load and once the custom units exist. installOn is cleared on every part
        // and then set again from each saved unit, so a part that no unit references ends up
        // loose.
        for (PartSub ptsub = PartSub.MainFrame; ptsub < PartSub.Guard + 1; ptsub++) {
            Dictionary_Id_PartData dict = subParts[(int)ptsub];
            foreach (PartData partData in dict.Values) {
                partData.installOn = 0;

                partData.sub = PartDefine.GetSub(partData.name); //通过testmake 出来的 sub为0
            }
        }

        string[] cunstomUnitPath = CibaXmlFile.GetFileNameInSavePath("Unit");
        for (int i = 0; i < VSWorldData.customUnit.unitIdList.Count; ++i) {
            int unitId = VSWorldData.customUnit.unitIdList[i];

            XmlDocument unitDoc = VSWorldData.customUnit.GetUnitDoc(unitId);
            XmlNodeList rootSlotList = unitDoc.SelectNodes("//Root|//Slot");
            foreach (XmlElement rootOrSlot in rootSlotList) {
                int partId = CibaXmlUtils.ReadAttrInt(rootOrSlot, "id");
                // An id of 0 or below is an empty slot. A missing part has its slot set to 0 in
                // the unit document in memory; this method writes no file itself.
                if (partId > 0) {
                    PartData partData = Get(partId);
                    if (partData == null) {
                        Debug.Log("part in slot is missing, the part will be removed from unit: " + partId);
                        rootOrSlot.SetAttribute("id", "0");
                        continue;
                    }

                    partData.installOn = unitId;
                }
            }
        }

        refreshFrame = -1;
    }

    /// <summary>
    /// Listing order: higher quality first, then lower sub value, then higher valueRate.
    /// </summary>
    int _SortOp(PartData a, PartData b) {
        if (a.quality < b.quality) {
            return 1;
        }
        else if (a.quality > b.quality) {
            return -1;
        }
        else if (a.sub > b.sub) {
            return 1;
        }
        else if (a.sub < b.sub) {
            return -1;
        }

        return - a.valueRate.CompareTo(b.valueRate);
    }

    readonly List<PartData> __tmpSortPart = new List<PartData>();
    readonly List<PartDeleteItem> __tmpSortDelete = new List<PartDeleteItem>();
    readonly List<int> __tmpAutoRemove = new List<int>();
    /// <summary>
    /// The three __tmpPartGet buffers back every listing method, so each call returns the same list
    /// object, cleared and refilled by the next listing call; copy the result to keep it.
    /// </summary>
    readonly List<PartData> __tmpPartGetSort = new List<PartData>();
    readonly List<PartData> __tmpPartGetDelete = new List<PartData>();
    readonly List<PartData> __tmpPartGetResult = new List<PartData>();
    /// <summary>
    /// Parts not in the sale queue come first in _SortOp order, followed by queued parts in
    /// dictionary order, unsorted. With noInstalledOnly only loose parts are kept.
    /// </summary>
    public List<PartData> GetAllPartData(bool noInstalledOnly) {
        __tmpPartGetSort.Clear();
        __tmpPartGetDelete.Clear();
        __tmpPartGetResult.Clear();
        for (PartSub ptsub = PartSub.MainFrame; ptsub < PartSub.Guard + 1; ptsub++) {
            Dictionary_Id_PartData dict = subParts[(int)ptsub];
            foreach (PartData partData in dict.Values) {
                if (!noInstalledOnly || (noInstalledOnly && partData.installOn == 0)) {
                    if (IsInDelete(partData)) {
                        __tmpPartGetDelete.Add(partData);
                    }
                    else {
                        __tmpPartGetSort.Add(partData);
                    }
                }
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        for (int i = 0; i < __tmpPartGetSort.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetSort[i]);
        }

        for (int i = 0; i < __tmpPartGetDelete.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetDelete[i]);
        }

        return __tmpPartGetResult;
    }

    /// <summary>
    /// Same filter and order as GetAllPartData, over a single sub.
    /// </summary>
    public List<PartData> GetSubData(PartSub sub, bool noInstalledOnly) {
        __tmpPartGetSort.Clear();
        __tmpPartGetDelete.Clear();
        __tmpPartGetResult.Clear();

        Dictionary_Id_PartData dict = subParts[(int)sub];
        foreach (PartData partData in dict.Values) {
            if (!noInstalledOnly || (noInstalledOnly && partData.installOn == 0)) {
                if (IsInDelete(partData)) {
                    __tmpPartGetDelete.Add(partData);
                }
                else {
                    __tmpPartGetSort.Add(partData);
                }
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        for (int i = 0; i < __tmpPartGetSort.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetSort[i]);
        }

        for (int i = 0; i < __tmpPartGetDelete.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetDelete[i]);
        }

        return __tmpPartGetResult;
    }

    public List<PartData> GetSubData(PartSub[] sub, bool noInstalledOnly) {
        __tmpPartGetSort.Clear();
        __tmpPartGetDelete.Clear();
        __tmpPartGetResult.Clear();

        // A sub listed twice in the array adds its parts twice.
        for (int i = 0; i < sub.Length; i++) {
            Dictionary_Id_PartData dict = subParts[(int)sub[i]];
            foreach (PartData partData in dict.Values) {
                if (!noInstalledOnly || (noInstalledOnly && partData.installOn == 0)) {
                    if (IsInDelete(partData)) {
                        __tmpPartGetDelete.Add(partData);
                    } else {
                        __tmpPartGetSort.Add(partData);
                    }
                }
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        for (int i = 0; i < __tmpPartGetSort.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetSort[i]);
        }

        for (int i = 0; i < __tmpPartGetDelete.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetDelete[i]);
        }

        return __tmpPartGetResult;
    }

    public List<PartData> GetFragmentTypeData(PartFragmentType ft, bool noInstalledOnly) {
        __tmpPartGetSort.Clear();
        __tmpPartGetDelete.Clear();
        __tmpPartGetResult.Clear();

        for (PartSub ptsub = PartSub.MainFrame; ptsub < PartSub.Guard + 1; ptsub++) {
            // Walks every sub and keeps only those whose fragment type equals ft.
            if (PartFragmentTypeHelper.SubToFragmentType(ptsub)== ft) {
                Dictionary_Id_PartData dict = subParts[(int)ptsub];

                foreach (PartData partData in dict.Values) {
                    if (!noInstalledOnly || (noInstalledOnly && partData.installOn == 0)) {
                        if (IsInDelete(partData)) {
                            __tmpPartGetDelete.Add(partData);
                        }
                        else {
                            __tmpPartGetSort.Add(partData);
                        }
                    }
                }

            }
        }
        __tmpPartGetSort.Sort(_SortOp);
        for (int i = 0; i < __tmpPartGetSort.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetSort[i]);
        }

        for (int i = 0; i < __tmpPartGetDelete.Count; ++i) {
            __tmpPartGetResult.Add(__tmpPartGetDelete[i]);
        }


        return __tmpPartGetResult;
    }

    CibaRepeatExecutor _re = new CibaRepeatExecutor(true);

    //加载
    public static PartWarehouseData Load() {
        // Each missing directory or file is replaced by a new empty object, so a fresh save starts
        // with an empty inventory, and no data file is written here. CalcMemoryData must still run
        // before installOn can be relied on.
        PartWarehouseData ins = new PartWarehouseData();
        if (!CibaXmlFile.ExistsDirInSavePath(dirPartWarehouse)) {
            string datapath = CibaGlobal.savePath + "/PartWarehouse";
            Directory.CreateDirectory(datapath);
        }

        for (PartSub ptsub = PartSub.MainFrame; ptsub < PartSub.Guard + 1; ptsub++) {
            string path = dirPartWarehouse + "/" + ptsub.ToString();
            if (!CibaXmlFile.ExistsInSavePath(path)) {
                ins.subParts[(int)ptsub] = new Dictionary_Id_PartData();
            }
            else {
                ins.subParts[(int)ptsub] = CibaXmlSerialize.LoadFromSavePath<Dictionary_Id_PartData>(path);
            }
        }

        if (!CibaXmlFile.ExistsInSavePath(filenamePartId)) {
            ins.partId = new PartId();
        }
        else {
            ins.partId = CibaXmlSerialize.LoadFromSavePath<PartId>(filenamePartId);
        }

        if (!CibaXmlFile.ExistsInSavePath(filenamePartDelete)) {
            ins.partDelete = new PartDeleteData();
        }
        else {
            ins.partDelete = CibaXmlSerialize.LoadFromSavePath<PartDeleteData>(filenamePartDelete);
        }

        if (!CibaXmlFile.ExistsInSavePath(filenamePartWarehouseInfo)) {
            ins.info = new PartWarhouseInfoData();
        }
        else {
            ins.info = CibaXmlSerialize.LoadFromSavePath<PartWarhouseInfoData>(filenamePartWarehouseInfo);
        }

        return ins;
    }

    //检测控件非法释义
    public void Check() {
        // Drops every part whose name has no definition. Ids are collected first because the
        // dictionary cannot change while it is enumerated; nothing is saved and the sale queue is
        // left as it is.
        for (PartSub ptsub = PartSub.MainFrame; ptsub < PartSub.Guard + 1; ptsub++) {
            Dictionary_Id_PartData dict = subParts[(int)ptsub];

            List<int> illegalPart = new List<int>();
            foreach (PartData partData in dict.Values) {
                if (!PartDefine.Exists(partData.name)) {
                    illegalPart.Add(partData.id);
                }
            }
            for (int i = 0; i < illegalPart.Count; ++i) {
                Debug.Log("partDefine is missing, the part will removed from warehouse: " + illegalPart[i] + "-" + dict[illegalPart[i]].name);
                dict.Remove(illegalPart[i]);
            }
        }
    }

    //新增控件
    public void AddPart(PartData partData, bool save = true) {
        // An id of 0 or below gets a fresh one. Adding an id that is already present throws from
        // Dictionary.Add.
        if (partData.id <= 0) {
            partData.id = _GenId(partData.name);
        }

        // _Error is the default sub, so it is treated as unset and taken from the name.
        if (partData.sub == PartSub._Error) {
            partData.sub = PartDefine.GetSub(partData.name);
        }

        subParts[(int)partData.sub].Add(partData.id, partData);

        if (save) {
           Save(partData.sub);
        }

        // Runs even when save is false, and writes the queue file whenever the queue changes.
        _UpdateDelete();
    }

    public bool IsInWarehouse(PartData partData) {
        return subParts[(int)partData.sub].ContainsKey(partData.id);
    }

    //从仓库中删除控件, 不做判断，由外部保证条件
    public void RemovePart(PartData partData, bool save = true) {
        // The caller's PartData keeps its sub but loses its id and installOn, so any id needed
        // afterwards must be read before the call.
        bool bDelRec = false;
        if (partDelete.ContainsKey(partData.id)) {
            partDelete.Remove(partData.id);
            bDelRec = true;
        }

        subParts[(int)partData.sub].Remove(partData.id);
        partData.id = 0;
        partData.installOn = 0;

        if (save) {
            // The queue file is written only when this part had an entry.
            if (bDelRec) {
                CibaXmlSerialize.SaveToSavePath(partDelete, filenamePartDelete);
            }

            Save(partData.sub);
        }

        _UpdateDelete();
    }
}

//备用控件细类
[XmlRoot("PartWarehouse")]
public class Dictionary_Id_PartData : CibaXmlDictionary_Id_Item<PartData> {
    /// <summary>
    /// Serialized under a PartWarehouse root, with PartData passed to the base class as the item
    /// name.
    /// </summary>
    public Dictionary_Id_PartData() {
        itemName = "PartData";
    }
}

[XmlRoot("PartDelete")]
public class PartDeleteData : CibaXmlDictionary_Id_Item<PartDeleteItem> {
    /// <summary>
    /// Serialized under a PartDelete root, with Item as the item name.
    /// </summary>
    public PartDeleteData() {
        itemName = "Item";
    }
}
