/*
 * Holds static lists of VS2GenericSource entries that Load builds from the research conditions,
 * the fleet's base and the player's custom units. The lookup methods then find the entries the
 * fleet uses, by name or by id. Units go into allUnits and also into lightUnits, middleUnits or
 * heavyUnits according to their defence type. Load must run before the lookups, since they read
 * the player data it stores. Load adds entries without emptying the lists, so Clear has to come
 * before a second Load.
 */
using UnityEngine;
using System.Collections.Generic;

internal class VS2GenericSourceList
{
    public VS2GenericSourceList()
    {
    }

    public static void Clear()
    {
        // Each entry is cleared before the lists are emptied. The light, middle and heavy units
        // are reached through allUnits, so they are not cleared a second time.
        allUnits.ForEach(i => i.Clear());
        baseSkills.ForEach(i => i.Clear());
        turrets.ForEach(i => i.Clear());
        baseUnits.ForEach(i => i.Clear());
        customUnits.ForEach(i => i.Clear());

        allUnits.Clear();
        lightUnits.Clear();
        middleUnits.Clear();
        heavyUnits.Clear();

        baseSkills.Clear();
        turrets.Clear();
        baseUnits.Clear();
        customUnits.Clear();
    }

    /// <summary>
    /// Reads again which items the fleet holds, after an unlock.
    /// </summary>
    public static void Rebuild()
    {
        // Base and custom unit entries are not refreshed here.
        allUnits.ForEach(i => i.Refresh());
        baseSkills.ForEach(i => i.Refresh());
        turrets.ForEach(i => i.Refresh());
    }

    /// <summary>
    /// The base's saved level went up: its shown unit follows.
    /// </summary>
    public static void BaseLevelUp()
    {
        Unit unit = GetBase().unit;
        // Both the unit's level and its Part level go up by one before Recalc runs.
        unit.level += 1;
        unit.GetComponent<Part>().LevelUp(1);
        unit.Recalc();
    }

    public static void Recalc()
    {
        allUnits.ForEach(i => i.Recalc());
        baseSkills.ForEach(i => i.Recalc());
        turrets.ForEach(i => i.Recalc());
        baseUnits.ForEach(i => i.Recalc());
        customUnits.ForEach(i => i.Recalc());
    }

    public static void Load(Transform modelPos, PlayerData data)
    {
        // Stored for the lookup methods below.
        _playerData = data;

        foreach (var pair in VSWorldData.reserach.researchCondition)
        {
            if (pair.Value.genericType == GenericType.Unit)
            {
                DefenceType defenceType = SimpleUnitDefine.GetDefenceType(
                    SimpleUnitDefine.GetUnitDoc(pair.Value.name));
                // Units with any other defence type are skipped.
                switch (defenceType)
                {
                    case DefenceType.Light:
                        VS2GenericSource light = new VS2GenericSource(modelPos, data, GenericType.Unit, pair.Value.name);
                        lightUnits.Add(light);
                        allUnits.Add(light);
                        break;
                    case DefenceType.Middle:
                        VS2GenericSource middle = new VS2GenericSource(modelPos, data, GenericType.Unit, pair.Value.name);
                        middleUnits.Add(middle);
                        allUnits.Add(middle);
                        break;
                    case DefenceType.Heavy:
                        VS2GenericSource heavy = new VS2GenericSource(modelPos, data, GenericType.Unit, pair.Value.name);
                        heavyUnits.Add(heavy);
                        allUnits.Add(heavy);
                        break;
                }
            }
            else if (pair.Value.genericType == GenericType.BaseSkill)
            {
                baseSkills.Add(new VS2GenericSource(modelPos, data, pair.Value.genericType, pair.Value.name));
            }
            else if (pair.Value.genericType == GenericType.Turret)
            {
                turrets.Add(new VS2GenericSource(modelPos, data, pair.Value.genericType, pair.Value.name));
            }
        }

        // Each Load adds exactly one base entry, which GetBase reads at index 0.
        baseUnits.Add(new VS2GenericSource(modelPos, data, GenericType.Base, data.fleet.baseInfo.unitName));

        for (int i = 0; i < data.customUnit.unitIdList.Count; i++)
            customUnits.Add(new VS2GenericSource(modelPos, data, data.customUnit.unitIdList[i]));
    }

    public static VS2GenericSource GetUnitInUse(int slotId)
    {
        string unitName = _playerData.fleetInUse.unitInUse[slotId];
        // Matches by name, and gives null when no entry has the slot's name.
        return allUnits.Find(i => i.name == unitName);
    }

    public static VS2GenericSource GetSkillInUse()
    {
        string unitName = _playerData.fleetInUse.skillInUse;
        return baseSkills.Find(i => i.name == unitName);
    }

    public static VS2GenericSource GetTurretInUse()
    {
        string unitName = _playerData.fleetInUse.turretInUse;
        return turrets.Find(i => i.name == unitName);
    }

    public static VS2GenericSource GetBase()
    {
        // Throws if Load has not yet added the base entry.
        return baseUnits[0];
    }

    public static VS2GenericSource GetCustomInUse(int slotId)
    {
        int id = _playerData.fleetInUse.customUnitInUse[slotId];
        // Custom units are matched by id rather than by name.
        return customUnits.Find(i => i.id == id);
    }

    public static List<VS2GenericSource> lightUnits = new List<VS2GenericSource>();
    public static List<VS2GenericSource> middleUnits = new List<VS2GenericSource>();
    public static List<VS2GenericSource> heavyUnits = new List<VS2GenericSource>();
    public static List<VS2GenericSource> allUnits = new List<VS2GenericSource>();
    
    public static List<VS2GenericSource> baseSkills  = new List<VS2GenericSource>();
    public static List<VS2GenericSource> turrets = new List<VS2GenericSource>();
    public static List<VS2GenericSource> baseUnits = new List<VS2GenericSource>();
    public static List<VS2GenericSource> customUnits = new List<VS2GenericSource>();

    private static PlayerData _playerData;
}
