/*
 * Keeps one display model per custom unit id, built on first request, placed under a shared show
 * node and shown one at a time. Init must run first, to set that node and drop any cached models.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CustomUnitModelList
{
    public static List<int> unitIdList
    {
        get
        {
            return VSWorldData.customUnit.unitIdList;
        }
    }

    public static void Init(Transform nodeModelShow)
    {
        _units.Clear();
        CustomUnitModelList.nodeModelShow = nodeModelShow;
    }

    public static CustomUnit Get(int id)
    {
        CustomUnit unit;
        // A cached id returns the existing model, so repeated calls never build a second copy.
        if(_units.TryGetValue(id, out unit))
            return unit;

        unit = UnitManager.CreateCustomUnitNoReg(0, id, 1);
        _units.Add(id, unit);

        unit.transform.parent = nodeModelShow;
        Transform center = unit.rootPart.transform.Find("Center");
        // Offsetting by the negated "Center" child puts that child at the show node's origin.
        if(center != null)
            unit.transform.localPosition = -center.localPosition;
        else
            unit.transform.localPosition = new Vector3(0.000f, 0.000f, 0.000f);
        unit.transform.localScale = new Vector3(2, 2, 2);

        return unit;
    }

    public static Part GetPart(PartData partData)
    {
        CustomUnit unit = Get(partData.installOn);
        return Array.Find(unit.allParts, p => p.id == partData.id);
    }

    public static void Show(int id)
    {
        AssembleUnit unit = Get(id);
        // Activates the requested model, building it if needed, and hides every other cached one.
        foreach(var pair in _units)
            pair.Value.gameObject.SetActive(pair.Value == unit);
    }

    private static Dictionary<int, CustomUnit> _units = new Dictionary<int, CustomUnit>();
    private static Transform nodeModelShow;
}
