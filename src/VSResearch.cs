using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The player's research: the blueprints gathered for each item, in the save file VSResearch2 as
/// &lt;Item name=".." blueprintCount=".."/&gt;.
/// </summary>
public class VSResearch
{
    public const string filename = "VSResearch2";

    public class Item
    {
        public string name;
        public int blueprintCount;
    }

    public Dictionary<string, Item> researchItems = new Dictionary<string, Item>();

    public static VSResearch Load()
    {
        VSResearch research = new VSResearch();
        if (CibaXmlFile.ExistsInSavePath(filename))
        {
            foreach (XmlElement element in CibaXmlLoad.LoadFromSavePath(filename).SelectNodes("//Item"))
            {
                research.Add(CibaXmlUtils.ReadAttrStr(element, "name"), CibaXmlUtils.ReadAttrInt(element, "blueprintCount"));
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
    /// count blueprints of one research item, picked at random; null when there is no item.
    /// </summary>
    public RandomRewardInfo RandomBlueprintByCount(int count)
    {
        if (researchItems.Count == 0)
        {
            return null;
        }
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
            root.AppendChild(element);
        }
        CibaXmlLoad.SaveToSavePath(doc, filename);
    }
}
