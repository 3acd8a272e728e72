using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The player's research: the blueprints gathered for each item, in the save file VSResearch2 as
/// &lt;Item name=".." blueprintCount=".." complete=".."/&gt;, against the research conditions of
/// Data/Define/VSResearch. A research is ready once its blueprints are gathered, and complete once
/// its item is unlocked.
/// </summary>
public class VSResearch
{
    public const string filename = "VSResearch2";

    public class Item
    {
        public string name;
        public int blueprintCount;
        public bool complete;
    }

    public Dictionary<string, Item> researchItems = new Dictionary<string, Item>();

    public Dictionary<string, VSResearchCondition> researchCondition = new Dictionary<string, VSResearchCondition>();

    public static VSResearch Load()
    {
        VSResearch research = new VSResearch();
        XmlDocument define = new XmlDocument();
        define.LoadXml(UnityEngine.Resources.Load<UnityEngine.TextAsset>("Data/Define/VSResearch").text);
        foreach (XmlElement element in define.SelectNodes("//Research"))
        {
            VSResearchCondition condition = new VSResearchCondition();
            condition.name = CibaXmlUtils.ReadAttrStr(element, "name");
            condition.genericType = CibaXmlUtils.ReadAttrEnum<GenericType>(element, "genericType", GenericType.Unit);
            condition.blueprint = CibaXmlUtils.ReadAttrInt(element, "blueprint");
            condition.cost = CibaXmlUtils.ReadAttrInt(element, "cost");
            research.researchCondition.Add(condition.name, condition);
        }
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            foreach (XmlElement element in CibaXmlLoad.LoadFromSavePath(filename).SelectNodes("//Item"))
            {
                string name = CibaXmlUtils.ReadAttrStr(element, "name");
                research.Add(name, CibaXmlUtils.ReadAttrInt(element, "blueprintCount"));
                research.researchItems[name].complete = CibaXmlUtils.ReadAttrBool(element, "complete");
            }
        }
        return research;
    }

    public void Add(string name, int count)
    {
        Item item;
        if (!researchItems.TryGetValue(name, out item))
        {
            item = new Item();
            item.name = name;
            researchItems.Add(name, item);
        }
        item.blueprintCount += count;
    }

    public class RandomRewardInfo
    {
        public string name;
        public int count;

        /// <summary>
        /// This roll and another of the same item, as one.
        /// </summary>
        public RandomRewardInfo Merge(RandomRewardInfo other, VSResearch research)
        {
            return Add(other.count, research);
        }

        public RandomRewardInfo Add(int count, VSResearch research)
        {
            RandomRewardInfo info = new RandomRewardInfo();
            info.name = name;
            info.count = this.count + count;
            return info;
        }
    }

    /// <summary>
    /// count blueprints of one research item, picked at random; every research has its item once
    /// ConditionCheck has run.
    /// </summary>
    public RandomRewardInfo RandomBlueprintByCount(int count)
    {
        RandomRewardInfo info = new RandomRewardInfo();
        info.name = new List<string>(researchItems.Keys)[CibaRandom.Range(0, researchItems.Count)];
        info.count = count;
        return info;
    }

    public void Save()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("VSResearch");
        doc.AppendChild(root);
        foreach (Item item in researchItems.Values)
        {
            XmlElement element = doc.CreateElement("Item");
            element.SetAttribute("name", item.name);
            element.SetAttribute("blueprintCount", item.blueprintCount.ToString());
            if (item.complete)
            {
                element.SetAttribute("complete", "true");
            }
            root.AppendChild(element);
        }
        CibaXmlLoad.SaveToSavePath(doc, filename);
    }

    /// <summary>
    /// The blueprints gathered for an item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("BlueprintCount")]
    public int this[string name]
    {
        get
        {
            Item item;
            return name != null && researchItems.TryGetValue(name, out item) ? item.blueprintCount : 0;
        }
    }

    public VSResearchCondition GetResearchCondition(string name)
    {
        return researchCondition[name];
    }

    /// <summary>
    /// Gives every research its item, and completes those whose item the player's fleet already
    /// holds, such as a new player's first units.
    /// </summary>
    public void ConditionCheck()
    {
        foreach (VSResearchCondition condition in researchCondition.Values)
        {
            Add(condition.name, 0);
            VSPlayerFleet fleet = VSWorldData.fleet;
            if ((condition.genericType == GenericType.Unit && fleet.HasUnit(condition.name)) ||
                (condition.genericType == GenericType.Turret && fleet.HasTurret(condition.name)) ||
                (condition.genericType == GenericType.BaseSkill && fleet.HasSkill(condition.name)))
            {
                researchItems[condition.name].complete = true;
            }
        }
    }

    public bool IsResearchComplete(string name)
    {
        Item item;
        return name != null && researchItems.TryGetValue(name, out item) && item.complete;
    }

    /// <summary>
    /// True while a research is not complete and its blueprints are all gathered; a name with no
    /// research, such as an empty slot's, is never ready.
    /// </summary>
    public bool IsResearchReady(string name)
    {
        VSResearchCondition condition;
        return name != null && researchCondition.TryGetValue(name, out condition) && !IsResearchComplete(name) && this[name] >= condition.blueprint;
    }

    public void Complete(string name)
    {
        Add(name, 0);
        researchItems[name].complete = true;
    }

    /// <summary>
    /// The blueprints gathered against those needed, as "3/10"; empty for a name with no research.
    /// </summary>
    public string GetResearchProgress(string name)
    {
        VSResearchCondition condition;
        return name != null && researchCondition.TryGetValue(name, out condition) ? this[name] + "/" + condition.blueprint : string.Empty;
    }

    public bool HasReady()
    {
        foreach (string name in researchCondition.Keys)
        {
            if (IsResearchReady(name))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Whether a research of that kind is ready; units count only with that defence type.
    /// </summary>
    public bool HasReady(GenericType type, DefenceType unitType)
    {
        foreach (VSResearchCondition condition in researchCondition.Values)
        {
            if (condition.genericType != type || !IsResearchReady(condition.name))
                continue;
            if (type != GenericType.Unit || SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(condition.name)) == unitType)
                return true;
        }
        return false;
    }
}
