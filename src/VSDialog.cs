/*
 * Holds the XML-serialized data for dialog stages and unit drivers. VSDialog loads the localized
 * dialog asset, and Find returns the first stage matching a condition and parameter, skipping
 * one-time stages that VSDialogPlayData has recorded as played. VSDriverData keeps the installed
 * driver slots for each unit name in the save, and reads their values from VSDriver definitions.
 * VSDriverDefine loads those definitions, builds a cached list of allowed drivers per unit or
 * skill, and picks one at random weighted by prob.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

public class VSDialogItem
{
    [XmlAttribute]
    public string avatar = string.Empty;

    [XmlAttribute]
    public string name = string.Empty;

    [XmlAttribute]
    public string uiShow = string.Empty;

    [XmlAttribute]
    public bool lr;

    [XmlAttribute]
    public bool positionUp;

    [XmlAttribute]
    public bool hide;

    [XmlText]
    public string content = string.Empty;
}
public class VSDialogStage
{
    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public VSDialogCondition condition;

    /// <summary>
    /// XmlSerializer keeps field initializers when an attribute is absent, so a stage with no
    /// conditionParam matches only a Find parameter of -1 and is one-time by default.
    /// </summary>
    [XmlAttribute]
    public int conditionParam = -1;

    [XmlAttribute]
    public bool oneTimeOnly = true;

    [XmlAttribute]
    public bool disableSkip;

    /// <summary>
    /// Each dialog line is serialized as a "d" element inside its Stage.
    /// </summary>
    [XmlElement("d")]
    public VSDialogItem[] dialogItems;
}

/*
 * VSDialog
 */
[XmlRoot("VSDialog")]
public class VSDialog
{
    [XmlElement("Stage")]
    public VSDialogStage[] stages;

    public static VSDialog instance;

    public static void Init()
    {
        string path = "Data/Lang/" + CibaLocalization.langDirName + "/Dialog";
        // Replaces the shared instance, so Find uses whichever language was loaded last.
        instance = CibaXmlSerialize.LoadFromAsset<VSDialog>(path);
        VSDialogStage[] array = VSDialog.instance.stages;

        for (int i = 0; i < array.Length; i++)
        {
            VSDialogStage stage = array[i];
            foreach (VSDialogItem item in stage.dialogItems)
            {
                // The name and the content each go through RichTextTransHyper and then
                // SelfRefTrans, once each at load time; nothing transforms them again later.
                item.name = CibaLocalization.RichTextTransHyper(item.name);
                item.name = CibaLocalization.SelfRefTrans(item.name);
                item.content = CibaLocalization.RichTextTransHyper(item.content);
                item.content = CibaLocalization.SelfRefTrans(item.content);
            }
        }
    }

    public static VSDialogStage Find(VSDialogCondition condition, int param)
    {
        // Array.Find returns the first matching stage in file order, or null, so a later stage
        // with the same condition and parameter is never returned.
        VSDialogStage sd = Array.Find<VSDialogStage>(VSDialog.instance.stages, (VSDialogStage s) => s.condition == condition && s.conditionParam == param);

        // A one-time stage that has already been played returns null, the same as having no match,
        // so callers cannot distinguish the two cases.
        if (sd != null && sd.oneTimeOnly && VSWorldData.dialogPlay.IsPlayed(sd))
        {
            return null;
        }

        return sd;
    }
}

/*
 * VSDialogPlayData
 */
[XmlRoot("VSDialogPlay")]
public class VSDialogPlayData
{
    public const string filename = "VSDialogPlay";

    [XmlElement("Play")]
    public List<string> play = new List<string>();

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, VSDialogPlayData.filename);
    }

    public bool IsPlayed(VSDialogStage stage)
    {
        // The key joins the stage name and the condition name, e.g. "Intro-" followed by the
        // condition, so two stages with the same name but different conditions are tracked
        // separately.
        string key = stage.name + "-" + stage.condition.ToString();
        return play.Contains(key);
    }

    public void AddPlay(VSDialogStage stage)
    {
        // Stages that can repeat are not recorded, and the file is not saved for them.
        if (stage.oneTimeOnly == false)
            return;

        string key = stage.name + "-" + stage.condition.ToString();

        // The list is not allowed to hold duplicates, but Save still writes the file even when the
        // key was already present.
        if (play.Contains(key) == false)
            play.Add(key);
        Save();
    }

    public bool IsStoryPlayed(string storyName)
    {
        // Story entries share the play list with stage entries and are told apart only by the
        // "Story-" prefix.
        string key = "Story-" + storyName;
        return play.Contains(key);
    }

    public void AddStoryPlay(string storyName)
    {
        string key = "Story-" + storyName;

        if (play.Contains(key) == false)
            play.Add(key);
        Save();
    }
}

/*
 * VSDriverSlot
 */
[XmlType("Slot")]
public class VSDriverSlot
{
    [XmlAttribute]
    public VSUnitDriverSlotState state;

    [XmlAttribute]
    public string driverName;

    [XmlAttribute]
    public int level;
}

/*
 * VSDriversInfo
 */
[XmlType("Item")]
public class VSDriversInfo
{
    [XmlAttribute]
    public string name;

    [XmlElement("Slot")]
    public List<VSDriverSlot> drivers = new List<VSDriverSlot>();

    public void Check(bool isUnit)
    {
        // Both cases pad to five slots, so existing infos saved with fewer slots get extra Locked
        // slots appended. Slots beyond five are kept.
        int leastSlotCount = ((!isUnit) ? 5 : 5);
        while (this.drivers.Count < leastSlotCount)
        {
            this.drivers.Add(new VSDriverSlot
            {
                state = VSUnitDriverSlotState.Locked,
                driverName = string.Empty,
                level = 0
            });
        }
    }

    public static VSDriversInfo CreateNew(string name, int slotCount)
    {
        VSDriversInfo unitDriverInfo = new VSDriversInfo
        {
            name = name
        };
        for (int i = 0; i < slotCount; i++)
        {
            unitDriverInfo.drivers.Add(new VSDriverSlot
            {
                state = VSUnitDriverSlotState.Locked,
                driverName = string.Empty,
                level = 0
            });
        }
        return unitDriverInfo;
    }
}

/*
 * VSDriverData
 */
[XmlRoot("VSDriverData")]
public class VSDriverData : AlralioXmlDictionary_Item<VSDriversInfo>
{
    public delegate void SkillDriverFunc(float value);

    public const string filename = "VSDriverData";

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, VSDriverData.filename);
    }

    public VSDriversInfo GetOrNew(string key, bool isUnit = true)
    {
        VSDriversInfo driversInfo = null;
        if (TryGetValue(key, out driversInfo))
        {
            driversInfo.Check(isUnit);
            return driversInfo;
        }
        driversInfo = VSDriversInfo.CreateNew(key, isUnit ? 5 : 5);
        Add(key, driversInfo);
        return driversInfo;
    }

    public void Check()
    {
        foreach (VSDriversInfo info in this.Values)
        {
            foreach (VSDriverSlot slot in info.drivers)
            {
                // Installed slots whose driver name is no longer defined are reset to Empty with
                // level 0, so later calls to VSDriverDefine.Get are not made with names that are
                // missing from the definitions.
                if (slot.state == VSUnitDriverSlotState.Installed && !VSDriverDefine.Has(slot.driverName))
                {
                    slot.state = VSUnitDriverSlotState.Empty;
                    slot.level = 0;
                    slot.driverName = string.Empty;
                }
            }
        }
    }

    public VSDriversInfo Get(string key)
    {
        VSDriversInfo driversInfo;
        if (TryGetValue(key, out driversInfo))
        {
            return driversInfo;
        }
        return null;
    }

    public void CallUnitSkillDriver(string unitName, string driverNamePrefix, SkillDriverFunc funcSkillDriver)
    {
        VSDriversInfo driversInfo = null;
        if (TryGetValue(unitName, out driversInfo))
        {
            foreach (VSDriverSlot slot in driversInfo.drivers)
            {
                // Matches by name prefix, and only for Skill-mode drivers, and calls the callback
                // once for each matching slot with the value at that slot's level. An unknown unit
                // makes no calls at all.
                if (slot.state == VSUnitDriverSlotState.Installed && slot.driverName.StartsWith(driverNamePrefix))
                {
                    VSDriver driverInfo = VSDriverDefine.Get(slot.driverName);
                    if (driverInfo.driverMode == VSDriverMode.Skill)
                    {
                        funcSkillDriver(driverInfo.GetValue(slot.level));
                    }
                }
            }
        }
    }

    public int GetLevelUpValue(string name)
    {
        VSDriversInfo unitDriverInfo = null;
        int num = 0;
        if (TryGetValue(name, out unitDriverInfo))
        {
            foreach (VSDriverSlot driverSlot in unitDriverInfo.drivers)
            {
                if (driverSlot.state == VSUnitDriverSlotState.Installed)
                {
                    VSDriver driverInfo = VSDriverDefine.Get(driverSlot.driverName);
                    if (driverInfo.driverMode == VSDriverMode.LevelUp)
                    {
                        // Each slot's value is cut to an int before it is added, so two slots
                        // worth 2.5 each give 4, not 5.
                        num += (int)driverInfo.GetValue(driverSlot.level);
                    }
                }
            }
        }
        return num;
    }
}

/*
 * DriverDefine
 */
[XmlType("Item")]
public class VSDriver
{
    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public string icon;

    [XmlAttribute]
    public VSDriverMode driverMode;

    [XmlAttribute]
    public int quality;

    [XmlAttribute]
    public float prob;

    // 单属性驱动
    [XmlAttribute]
    public CharType charType;

    [XmlAttribute]
    public float valueBase;

    [XmlAttribute]
    public float valueLevelAdd;

    // 双属性驱动
    [XmlAttribute]
    public CharType charType2;

    [XmlAttribute]
    public float valueBase2;

    [XmlAttribute]
    public float valueLevelAdd2;

    // 被动技能
    [XmlAttribute]
    public string attributeName;

    public string GetDesc(int level)
    {
        if (driverMode == VSDriverMode.Char)
        {
            // Values grow linearly from level 1. For example, valueBase 10 with valueLevelAdd 2
            // gives 10 at level 1 and 14 at level 3. GetValue and GetValue2 below use the same
            // formula.
            float v = valueBase + (level - 1) * valueLevelAdd;
            return CibaLocalization.FormatCore("Char", charType.ToString(), v);
        }
        else if (driverMode == VSDriverMode.MultiChar)
        {
            float v = valueBase + (level - 1) * valueLevelAdd;
            float v2 = valueBase2 + (level - 1) * valueLevelAdd2;
            return CibaLocalization.FormatCore("Char", charType.ToString(), v) + "\n" +
                CibaLocalization.FormatCore("Char", charType2.ToString(), v2);
        }
        else if (driverMode == VSDriverMode.Skill)
        {
            float v = valueBase + (level - 1) * valueLevelAdd;
            // Skill and LevelUp descriptions use the part of the name before the first underscore
            // as the text key, so "Foo_2" looks up "Foo".
            return CibaLocalization.FormatCore("DriverDesc", this.name.Split('_')[0], v);
        }
        else if (driverMode == VSDriverMode.LevelUp)
        {
            float v = valueBase + (level - 1) * valueLevelAdd;
            return CibaLocalization.FormatCore("DriverDesc", this.name.Split('_')[0], v);
        }
        // Any other mode has no description.
        return string.Empty;
    }

    public float GetValue(int level)
    {
        return valueBase + (level - 1) * valueLevelAdd;
    }

    public float GetValue2(int level)
    {
        return valueBase2 + (level - 1) * valueLevelAdd2;
    }

    public int GetLevelUpMoneyCost(int level, bool isUnit)
    {
        if (isUnit)
        {
            // Example for a unit at quality 2, level 3: base 800 + 1400 = 2200, step 500 + 1400 =
            // 1900, cost 2200 + 2 * 1900 = 6000.
            int baseValue = 800 + quality * 700;
            int added = 500 + quality * 700;
            return baseValue + (level - 1) * added;
        }
        else
        {
            int baseValue = 1200 + quality * 1800;
            int added = 1000 + quality * 1800;
            return baseValue + (level - 1) * added;
        }
    }

    public int GetLevelBlueprintCost(int level, bool isUnit)
    {
        if (isUnit)
        {
            // Example for a unit at quality 1, level 2: base 5 + 5 = 10, step 3 + 5 = 8, cost 10 +
            // 8 = 18 blueprints.
            int baseValue = 5 + quality * 5;
            int added = 3 + quality * 5;
            return baseValue + (level - 1) * added;
        }
        else
        {
            int baseValue = 14 + quality * 18;
            int added = 12 + quality * 18;
            return baseValue + (level - 1) * added;
        }
    }
}

public class VSDriverDefine
{
    private static AlralioXmlDictionary_Item<VSDriver> _drivers;
    /// <summary>
    /// A single cache filled by both GetAllowList and GetSkillList and keyed only by name.
    /// Whichever method runs first for a name fixes the list that both of them return after that.
    /// </summary>
    private static Dictionary<string, List<string>> _driverAllows = new Dictionary<string, List<string>>();
    private static List<string> _skillAllows = new List<string>();
    private static List<string> _turretAllows = new List<string>();

    public static void Init()
    {
        _drivers = CibaXmlSerialize.LoadFromAsset<AlralioXmlDictionary_Item<VSDriver>>("Data/Define/VSDriverDefine");
    }

    public static VSDriver Get(string name)
    {
        // Uses the dictionary indexer directly, so callers are expected to check a name with Has,
        // or to rely on VSDriverData.Check having removed undefined names.
        return _drivers[name];
    }

    public static bool Has(string name)
    {
        return _drivers.ContainsKey(name);
    }

    public static List<string> GetAllowList(string name)
    {
        List<string> allowList;
        if (_driverAllows.TryGetValue(name, out allowList))
        {
            return allowList;
        }

        allowList = new List<string>();
        var ele = SimpleUnitDefine.GetAllowDriverInfo(SimpleUnitDefine.GetUnitDoc(name));

        if (ele != null)
        {
            // Every child element name under AllowDrivers is matched as a substring of each driver
            // key. A key that contains several child names is added once for each match.
            foreach (XmlElement e in ele.ChildNodes)
            {
                foreach (string one in _drivers.Keys)
                {
                    if (one.Contains(e.Name))
                    {
                        allowList.Add(one);
                    }
                }
            }
        }

        _driverAllows.Add(name, allowList);
        return allowList;
    }

    public static List<string> GetSkillList(string name)
    {
        List<string> allowList;
        if (_driverAllows.TryGetValue(name, out allowList))
        {
            return allowList;
        }

        allowList = new List<string>();
        // Builds the list the same way as GetAllowList, but from the children of the element that
        // SkillDefine.GetSkillName returns.
        var ele = SkillDefine.GetSkillName(name);
        if (ele != null)
        {
            foreach (XmlElement e in ele.ChildNodes)
            {
                foreach (string one in _drivers.Keys)
                {
                    if (one.Contains(e.Name))
                    {
                        allowList.Add(one);
                    }
                }
            }
        }

        _driverAllows.Add(name, allowList);
        return allowList;
    }

    public static VSDriver RandomDriver(VSGenericSource source)
    {
        string name = source.genericName;

        // Units and turrets draw from their allow list, and every other source type draws from the
        // skill list of its genericName.
        if (source.type == GenericType.Unit ||
            source.type == GenericType.Turret)
        {
            List<string> dl = GetAllowList(name);

            // Returns null when nothing is allowed, so callers must handle getting no driver.
            if (dl.Count == 0)
            {
                return null;
            }

            CibaWeightEvent<string> we = new CibaWeightEvent<string>();
            foreach (string one in dl)
            {
                // Each candidate is weighted by its prob, and the name that CibaWeightEvent picks
                // is then mapped back to its definition.
                we.AddEvent(one, _drivers[one].prob);
            }

            return _drivers[we.Get()];
        }
        else
        {
            List<string> dl = GetSkillList(name);

            if (dl.Count == 0)
            {
                return null;
            }

            CibaWeightEvent<string> we = new CibaWeightEvent<string>();
            foreach (string one in dl)
            {
                we.AddEvent(one, _drivers[one].prob);
            }

            return _drivers[we.Get()];
        }
    }
}
