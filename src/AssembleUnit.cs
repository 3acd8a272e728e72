using System.Xml;
using UnityEngine;

/// <summary>
/// A unit assembled from parts: the main frame sits in the root slot and the other parts in its
/// slots. Recalc sums the unit's stats from its parts: the main frame gives the hull, engine and
/// power supply, each other part what its definition and behaviours add, and together they use
/// power.
/// </summary>
public class AssembleUnit : Unit
{
    [HideInInspector]
    public Slot rootSlot;

    [HideInInspector]
    public int curPowerUsed;

    public Part[] allParts
    {
        get { return GetComponentsInChildren<Part>(); }
    }

    public override void Recalc()
    {
        XmlElement node = PartDefine.GetPartNode(rootPart.name);
        XmlElement b = PartDefine.GetBaseAttrInfo(rootPart.name);
        XmlElement l = PartDefine.GetLevelUpAdd(rootPart.name);
        XmlElement s = PartDefine.GetStarUpAdd(rootPart.name);

        LoadMainInfo(node, b, l, s, rootPart);

        engine = new Engine();
        EngineGainInfo engineGain = new EngineGainInfo();
        engineGain.Load(b, l, s, rootPart);
        engine.Add(engineGain, true);

        shieldInfo.Clear();
        shieldInfo.LoadInfo(node);

        curPowerUsed = 0;
        weapons.Clear();
        foreach (Part part in allParts)
        {
            part.unit = this;
            if (part != rootPart)
            {
                curPowerUsed += part.powerCost;
                // Parts without a behaviour of their own (modules) add their attributes here.
                if (part.partImp == null)
                {
                    UnitGainInfo partGain = new UnitGainInfo();
                    partGain.Load(PartDefine.GetBaseAttrInfo(part.name), PartDefine.GetLevelUpAdd(part.name), PartDefine.GetStarUpAdd(part.name), part);
                    mainInfo.Add(partGain, false);
                }
            }
            part.CalAttribute();
        }
        weapons.AddRange(GetComponentsInChildren<Weapon>());

        mainInfo.Apply(this);
        if (shieldInfo.shieldEnable)
        {
            if (shield == null)
            {
                shield = Shield.Create(this);
            }
            shieldInfo.Apply(shield);
            shield.Init(this);
        }
        else if (shield != null)
        {
            Destroy(shield.gameObject);
            shield = null;
        }
        curHp = hp;
    }
}
