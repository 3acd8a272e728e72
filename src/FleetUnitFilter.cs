/*
 * Classes of fleet unit, with None as the no-filter choice.
 */
using System.Xml.Serialization;
using UnityEngine;

public enum FleetUnitFilter
{
    Light,
    Middle,
    Heavy,
    SkillPoint,
    None,
}
