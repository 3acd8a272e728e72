/*
 * Stands for one item the player can own — a unit, turret, base, base skill or custom unit — found
 * by type plus name or id, and answers the info screens' questions about it. Models are created
 * lazily under modelPos. For units and turrets not in the fleet, unit returns the basic level 1
 * model that unitBasic builds. isInFleet is cached by Refresh, which the constructors and
 * PrepareNoLevel call, so fleet changes show only after another Refresh. Level, star and cost read
 * fleet data when the item is owned and fixed defaults otherwise; Clear destroys both models.
 */
using UnityEngine;

public partial class VS2GenericSource {
    /// <summary>
    /// True only for sources built with the parameterless constructor, until PrepareNoLevel clears
    /// it; the other constructors leave it false.
    /// </summary>
    public bool isEmpty;
    public GenericType type;
    public int id;
    public string name;
    /// <summary>
    /// Public copy of the last Refresh result, which the panels and properties below read instead
    /// of asking the fleet again.
    /// </summary>
    public bool isInFleet;
    public PlayerData player;

    private Transform modelPos;
    /// <summary>
    /// Owned model, built on the first read of unit and kept until Clear; _unitBasic is the level
    /// 1, star 0 model built with player id -1.
    /// </summary>
    private Unit _unit;
    private Unit _unitBasic;
    /// <summary>
    /// Level reported while the item is not in the fleet; only PrepareNoLevel sets it, so sources
    /// made by the constructors report 0.
    /// </summary>
    private int _levelNoFleet;

    /// <summary>
    /// A single shared instance with isEmpty set and no player, so only code that checks isEmpty
    /// first can use it.
    /// </summary>
    public static VS2GenericSource EMPTY = new VS2GenericSource();

    /// <summary>
    /// Refresh here only works out isInFleet; no model exists until unit or unitBasic is read.
    /// </summary>
    public VS2GenericSource(Transform modelPos, PlayerData player, GenericType type, string name) {
        this.name = name;
        this.type = type;
        this.id = 0;
        this.player = player;
        this.modelPos = modelPos;
        Refresh();
    }

    /// <summary>
    /// Custom units are found by id and carry an empty name.
    /// </summary>
    public VS2GenericSource(Transform modelPos, PlayerData player, int id) {
        this.type = GenericType.CustomUnit;
        this.name = string.Empty;
        this.id = id;
        this.player = player;
        this.modelPos = modelPos;
        Refresh();
    }

    /// <summary>
    /// Leaves player and modelPos null, so only isEmpty is meaningful on such a source.
    /// </summary>
    public VS2GenericSource() {
        isEmpty = true;
    }

    /// <summary>
    /// Bases and custom units always count as owned; other types ask the player's fleet by name,
    /// and any other type never counts as owned.
    /// </summary>
    private bool _IsInFleet() {
        if (type == GenericType.Base || type == GenericType.CustomUnit) {
            return true;
        } else if (type == GenericType.BaseSkill) {
            return player.fleet.HasSkill(this.name);
        } else if (type == GenericType.Turret) {
            return player.fleet.HasTurret(this.name);
        } else if (type == GenericType.Unit) {
            return player.fleet.HasUnit(this.name);
        } else {
            return false;
        }
    }

    /// <summary>
    /// Recalculates only a model that already exists, so it never creates one; base skills and
    /// custom units skip the recalculation.
    /// </summary>
    public void Refresh() {
        bool isInFleet = _IsInFleet();

        if (type == GenericType.Turret || type == GenericType.Unit || type == GenericType.Base) {
            if (_unit != null) {
                _unit.Recalc();
            }
        }

        this.isInFleet = isInFleet;
    }

    /// <summary>
    /// Created models are cached and not rebuilt when fleet data changes, which is why the level-up
    /// action raises the model's level and calls Recalc itself.
    /// </summary>
    public Unit unit {
        get {
            if (type == GenericType.BaseSkill) {
                return null;
            } else if (type == GenericType.CustomUnit) {
                if (_unit == null) {
                    _unit = UnitManager.CreateCustomUnitNoReg(this.player.playerId, this.id, this.player.faction);
                    _unit.transform.parent = modelPos;
                    _unit.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unit;
            } else if (type == GenericType.Base) {
                if (_unit == null) {
                    // Uses the base's level and star as they are when the model is first built.
                    _unit = UnitManager.CreateSimpleUnitNoReg(this.player.playerId, this.player.fleet.baseInfo.unitName, this.player.fleet.baseInfo.level, this.player.fleet.baseInfo.star, this.player.faction);
                    _unit.transform.parent = modelPos;
                    _unit.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unit;
            } else if (type == GenericType.Unit) {
                // Uses the cached isInFleet, so after an unlock the owned model replaces the basic
                // one only once Refresh has run.
                if (isInFleet == false) {
                    return unitBasic;
                }

                if (_unit == null) {
                    VSPlayerUnitInfo info = this.player.fleet.GetUnitInfo(this.name);
                    _unit = UnitManager.CreateSimpleUnitNoReg(this.player.playerId, info.name, info.level, info.star, this.player.faction);
                    _unit.transform.parent = modelPos;
                    _unit.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unit;
            } else if (type == GenericType.Turret) {
                if (isInFleet == false) {
                    return unitBasic;
                }

                if (_unit == null) {
                    VSPlayerUnitInfo info = this.player.fleet.GetTurretInfo(this.name);
                    _unit = UnitManager.CreateSimpleUnitNoReg(this.player.playerId, info.name, info.level, info.star, this.player.faction);
                    _unit.transform.parent = modelPos;
                    _unit.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unit;
            } else {
                return _unit;
            }
        }
    }

    /// <summary>
    /// Each model is built once and parented at modelPos' origin; base skills and custom units have
    /// no basic model.
    /// </summary>
    public Unit unitBasic {
        get {
            if (type == GenericType.BaseSkill) {
                return null;
            } else if (type == GenericType.CustomUnit) {
                return null;
            } else if (type == GenericType.Base) {
                if (_unitBasic == null) {
                    _unitBasic = UnitManager.CreateSimpleUnitNoReg(-1, this.player.fleet.baseInfo.unitName,  1, 0, this.player.faction);
                    _unitBasic.transform.parent = modelPos;
                    _unitBasic.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unitBasic;
            } else if (type == GenericType.Unit) {
                if (_unitBasic == null) {
                    _unitBasic = UnitManager.CreateSimpleUnitNoReg(-1, this.name,1, 0, this.player.faction);
                    _unitBasic.transform.parent = modelPos;
                    _unitBasic.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unitBasic;
            } else if (type == GenericType.Turret) {
                if (_unitBasic == null) {
                    _unitBasic = UnitManager.CreateSimpleUnitNoReg(-1, this.name,1, 0, this.player.faction);
                    _unitBasic.transform.parent = modelPos;
                    _unitBasic.transform.localPosition = new Vector3(0, 0, 0);
                }

                return _unitBasic;
            } else {
                return _unit;
            }
        }
    }

    /// <summary>
    /// Custom units have no name of their own, so their display name is the nickname stored by id.
    /// </summary>
    public string genericName {
        get {
            if (type == GenericType.Unit || type == GenericType.BaseSkill || type == GenericType.Turret || type == GenericType.Base) {
                return this.name;
            } else if (type == GenericType.CustomUnit) {
                return player.customUnit.GetNickName(this.id);
            } else {
                return string.Empty;
            }
        }
    }

    public DefenceType unitType {
        get {
            // Reads through unit, so an item not owned yet gives its basic model's type.
            if (type == GenericType.Unit || type == GenericType.Turret || type == GenericType.Base || type == GenericType.CustomUnit) {
                return unit.defenceType;
            } else {
                return DefenceType.Building;
            }
        }
    }

    /// <summary>
    /// Rich text of the level plus any bonus; a base skill at stored level 3 with a driver bonus of
    /// 2 gives 5 followed by a green (+2). With no bonus it is the number alone, and it is empty
    /// when the item is not owned.
    /// </summary>
    public string levelWithAddInfo {
        get {
            if (!isInFleet) {
                return string.Empty;
            }

            if (type == GenericType.Unit || type == GenericType.Turret || type == GenericType.Base) {
                Part part = unit.GetComponent<Part>();
                return part.level + (part.levelAdd > 0 ? string.Format("<color=#00ff00ff>(+{0})</color>", part.levelAdd) : string.Empty);
            } else if (type == GenericType.BaseSkill) {
                int addLevel = VSWorldData.driver.GetLevelUpValue(name);
                int realLevel = VSWorldData.fleet.GetSkillInfo(name).level;
                return (realLevel + addLevel) + (addLevel > 0 ? string.Format("<color=#00ff00ff>(+{0})</color>", addLevel) : string.Empty);
            } else if (type == GenericType.CustomUnit) {
                Part part = (unit as CustomUnit).rootPart;
                return part.level + (part.levelAdd > 0 ? string.Format("<color=#00ff00ff>(+{0})</color>", part.levelAdd) : string.Empty);
            } else {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Effective level: the model part's level, or for base skills the stored level plus the driver
    /// bonus. Not owned returns _levelNoFleet.
    /// </summary>
    public int level {
        get {
            if (!isInFleet) {
                return _levelNoFleet;
            }

            if (type == GenericType.Unit || type == GenericType.Turret || type == GenericType.Base) {
                Part part = unit.GetComponent<Part>();
                return part.level;
            } else if (type == GenericType.BaseSkill) {
                int addLevel = VSWorldData.driver.GetLevelUpValue(name);
                int realLevel = VSWorldData.fleet.GetSkillInfo(name).level;
                return realLevel + addLevel;
            } else if (type == GenericType.CustomUnit) {
                Part part = (unit as CustomUnit).rootPart;
                return part.level;
            }

            return 0;
        }
    }

    /// <summary>
    /// Stored level without bonuses, taken from fleet data, and 1 when the item is not owned.
    /// Custom units read _unit directly, so unit must have been read first.
    /// </summary>
    public int levelBase {
        get {
            if (!isInFleet) {
                return 1;
            }

            switch (type) {
                case GenericType.Unit:
                    return this.player.fleet.GetUnitInfo(this.name).level;
                case GenericType.Base:
                    return this.player.fleet.baseInfo.level;
                case GenericType.Turret:
                    return this.player.fleet.GetTurretInfo(this.name).level;
                case GenericType.BaseSkill:
                    return this.player.fleet.GetSkillInfo(this.name).level;
                case GenericType.CustomUnit:
                    return this._unit.level;
                default:
                    return 1;
            }
        }
    }

    /// <summary>
    /// Stored star, taken from fleet data, and 0 when the item is not owned; for custom units it
    /// comes from the root part of _unit, which must already exist.
    /// </summary>
    public int starBase {
        get {
            if (!isInFleet) {
                return 0;
            }

            switch (type) {
                case GenericType.Unit:
                    return this.player.fleet.GetUnitInfo(this.name).star;
                case GenericType.Base:
                    return this.player.fleet.baseInfo.star;
                case GenericType.Turret:
                    return this.player.fleet.GetTurretInfo(this.name).star;
                case GenericType.BaseSkill:
                    return this.player.fleet.GetSkillInfo(this.name).star;
                case GenericType.CustomUnit:
                    return (this._unit as CustomUnit).rootPart.star;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// -1 for bases, custom units and any other type; the rest index the research items by name.
    /// </summary>
    public int blueprintCount {
        get {
            if (type == GenericType.BaseSkill || type == GenericType.Unit || type == GenericType.Turret) {
                return VSWorldData.reserach.researchItems[name].blueprintCount;
            } else {
                return -1;
            }
        }
    }

    /// <summary>
    /// A base always counts as in use once owned; other types ask the fleet in use by name, or by
    /// id for custom units.
    /// </summary>
    public bool isUse {
        get {
            if (!isInFleet) {
                return false;
            }

            switch (this.type) {
                case GenericType.Unit:
                    return this.player.fleetInUse.IsUnitInUse(this.name);
                case GenericType.Base:
                    return true;
                case GenericType.Turret:
                    return this.player.fleetInUse.IsTurretInUse(this.name);
                case GenericType.BaseSkill:
                    return this.player.fleetInUse.IsSkillInUse(this.name);
                case GenericType.CustomUnit:
                    return this.player.fleetInUse.IsCustomUnitInUse(this.id);
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// The same case in which the build point panel shows the skill cost as text instead of pips.
    /// </summary>
    public bool isSkillPointUnit {
        get {
            if (type == GenericType.Unit) {
                VSUnitConfig uconfig = VSUnitConfigDefine.Get(name);
                return uconfig.buildSkillPoint >= uconfig.buildPoint;
            }

            return false;
        }
    }

    /// <summary>
    /// Priced from levelBase, so an item not yet owned is priced at level 1; custom units and other
    /// types cost 0, which passes the level-up money check.
    /// </summary>
    public int levelUpMoneyCost {
        get {
            int cost = 0;
            if (type == GenericType.Unit) {
                cost = VSConst.GetDefaultLevelUpMoneyCost(this.levelBase, VSUnitConfigDefine.Get(name).levelCostFactor);
            } else if (type == GenericType.BaseSkill) {
                cost = VSConst.GetSkillLevelUpMoneyCost(this.levelBase);
            } else if (type == GenericType.Turret) {
                cost = VSConst.GetTurretLevelUpMoneyCost(this.levelBase);

            } else if (type == GenericType.Base) {
                cost = VSConst.GetBaseLevelUpMoneyCost(this.levelBase);
            } else {
                cost = 0;
            }

            return cost;
        }
    }

    /// <summary>
    /// Leaves _unit and _unitBasic pointing at destroyed objects, which is why PrepareNoLevel sets
    /// both to null right after calling it.
    /// </summary>
    public void Clear() {
        if (_unit != null) {
            GameObject.Destroy(_unit.gameObject);
        }

        if (_unitBasic != null) {
            GameObject.Destroy(_unitBasic.gameObject);
        }
    }

    /// <summary>
    /// Unlike Refresh, this recalculates any existing model, custom units included.
    /// </summary>
    public void Recalc() {
        if (_unit != null) {
            _unit.Recalc();
        }
    }

    // The older screens' names for this source's item.

    public string unitName {
        get { return this.name; }
    }

    public string skillName {
        get { return this.name; }
    }

    /// <summary>
    /// Stored star from starBase, not read from a model.
    /// </summary>
    public int star {
        get { return starBase; }
    }

    public bool IsInUsePlayerFleet() {
        return isUse;
    }

    /// <summary>
    /// Points this source at another item of the player's fleet, as the older research cards do
    /// with theirs; an item not yet in the fleet shows at level 1, the level the cards ask for.
    /// </summary>
    public void PrepareNoLevel(GenericType type, string name, int level) {
        // Destroys the previous item's models so they don't stay under modelPos once the new
        // item's models are built there.
        Clear();
        _unit = null;
        _unitBasic = null;
        this.isEmpty = false;
        this.type = type;
        this.name = name;
        this._levelNoFleet = level;
        // Always binds to the first player and the fleet screen's model node, whatever player and
        // node this source had before.
        this.player = PlayerData.player[0];
        this.modelPos = VS2FleetMain.instance.nodeUnitModelList;
        Refresh();
    }
}
