using System.Xml;
using UnityEngine;

/// <summary>
/// Builds units from their definitions and keeps each side's registered units, the ones weapons
/// look for targets among, each with its hp bar. Units built "NoReg" are left out: previews and
/// bases.
/// </summary>
public class UnitManager
{
    static UnitList[] _units = { new UnitList(), new UnitList() };
    static GameObject _node;

    /// <summary>
    /// Starts a battle's lists and the "Units" node that holds its units.
    /// </summary>
    public static void Init()
    {
        _units[0].Clear();
        _units[1].Clear();
        _node = GameObject.Find("Units");
        if (_node == null)
        {
            _node = new GameObject("Units");
        }
    }

    public static UnitList GetUnits(int playerId)
    {
        return _units[playerId];
    }

    public static void Unregister(Unit unit)
    {
        if (unit.playerId >= 0)
        {
            _units[unit.playerId].Remove(unit);
        }
    }

    public static SimpleUnit CreateSimpleUnit(bool isPlayer0, string unitName, int level, int star, int faction)
    {
        SimpleUnit unit = CreateSimpleUnitNoReg(isPlayer0, unitName, level, star, faction);
        _units[unit.playerId].Add(unit);
        // A unit in the fight carries its hp bar, which the hp-bar option shows.
        GameObject bar = Object.Instantiate(Resources.Load<GameObject>("Misc/UnitHpBar"));
        bar.GetComponent<UnitHpBarAdv>().Init(unit);
        return unit;
    }

    public static SimpleUnit CreateSimpleUnitNoReg(bool isPlayer0, string unitName, int level, int star, int faction)
    {
        return _Create<SimpleUnit>(isPlayer0 ? 0 : 1, unitName, level, star, faction);
    }

    /// <summary>
    /// A base unit; a playerId of -1 builds one that belongs to no side.
    /// </summary>
    public static SimpleUnitBase CreateSimpleUnitNoReg(int playerId, string unitName, int level, int star, int faction)
    {
        return _Create<SimpleUnitBase>(playerId, unitName, level, star, faction);
    }

    /// <summary>
    /// A custom unit built from its saved unit doc, for display.
    /// </summary>
    public static CustomUnit CreateCustomUnitNoReg(int playerId, int unitId, int faction)
    {
        GameObject go = new GameObject("CustomUnit" + unitId);
        if (_node)
        {
            go.transform.SetParent(_node.transform, false);
        }
        Model model = go.AddComponent<Model>();
        model.New(null, Common.factions[faction].mainColor, faction, 1f, string.Empty);

        CustomUnit unit = go.AddComponent<CustomUnit>();
        unit.model = model;
        unit.playerId = playerId;
        unit.faction = faction;
        unit.Load(unitId, VSWorldData.customUnit.GetUnitDoc(unitId));
        go.name = unit.unitName;
        return unit;
    }

    static T _Create<T>(int playerId, string unitName, int level, int star, int faction) where T : SimpleUnit
    {
        XmlDocument doc = SimpleUnitDefine.GetUnitDoc(unitName);
        XmlElement info = SimpleUnitDefine.GetUnitInfo(doc);
        GameObject prefab = Resources.Load<GameObject>("Model/Unit/" + CibaXmlUtils.ReadAttrStr(info, "model", unitName));
        GameObject go = Object.Instantiate(prefab);
        go.name = unitName;
        if (_node)
        {
            go.transform.SetParent(_node.transform, false);
        }
        if (playerId >= 0)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = LayerManager.GetLayer(playerId).unitLayer;
            }
        }

        Model model = go.GetComponent<Model>();
        if (model == null)
        {
            model = go.AddComponent<Model>();
        }
        model.New(null, Common.factions[faction].mainColor, faction, CibaXmlUtils.ReadAttrFloat(info, "scale", 1f), string.Empty);

        T unit = go.AddComponent<T>();
        unit.model = model;
        unit.unitName = unitName;
        unit.playerId = playerId;
        unit.faction = faction;
        unit.Load(doc, level, star);
        return unit;
    }
}
