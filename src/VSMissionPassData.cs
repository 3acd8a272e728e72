/*
 * Keeps each mission's pass and chest-opened flags as records found by id with a linear search. A
 * query answers false for an id that has no record. The setters create a record on first use
 * through _GetOrAdd. Changes stay in memory until Save writes the whole list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The player's record of each mission: passed, and whether its chest was opened. Kept in the save
/// file VSMissionPass as &lt;Mission id="3" pass="true" chestOpened="false" /&gt; items.
/// </summary>
[XmlRoot("VSMissionPass")]
public class VSMissionPassData
{
    public class Mission
    {
        [XmlAttribute("id")]
        public int id;

        [XmlAttribute("pass")]
        public bool pass;

        [XmlAttribute("chestOpened")]
        public bool chestOpened;
    }

    [XmlElement("Mission")]
    public List<Mission> missions = new List<Mission>();

    public const string filename = "VSMissionPass";

    public void Save()
    {
        CibaXmlSerialize.SaveToSavePath(this, VSMissionPassData.filename);
    }

    public bool IsPass(int id)
    {
        Mission mission = missions.Find(m => m.id == id);
        return mission != null && mission.pass;
    }

    public bool IsChestOpened(int id)
    {
        Mission mission = missions.Find(m => m.id == id);
        return mission != null && mission.chestOpened;
    }

    public void SetPass(int id)
    {
        _GetOrAdd(id).pass = true;
    }

    public void SetChestOpened(int id)
    {
        _GetOrAdd(id).chestOpened = true;
    }

    /// <summary>
    /// Returns the first record with this id, or adds one with both flags false. For example,
    /// SetChestOpened(4) on a new id adds id 4 with pass false and chestOpened true.
    /// </summary>
    Mission _GetOrAdd(int id)
    {
        Mission mission = missions.Find(m => m.id == id);
        if (mission == null)
        {
            mission = new Mission { id = id };
            missions.Add(mission);
        }
        return mission;
    }
}
