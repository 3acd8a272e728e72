using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item's drivers: each of its slots, locked, empty or holding a driver at its level, with what
/// the driver gives and what its next level costs in money and blueprints.
/// </summary>
public class VSMsgBoxDriverUp : MonoBehaviour
{
    public Text textTitle;
    public Text[] textSlots;

    public void Init(VS2GenericSource source)
    {
        bool isUnit = source.type != GenericType.BaseSkill;
        VSDriversInfo info = VSWorldData.driver.GetOrNew(source.genericName, isUnit);
        textTitle.text = CibaLocalization.GetCore(isUnit ? "Unit" : "Skill", source.genericName);
        for (int i = 0; i < textSlots.Length && i < info.drivers.Count; i++)
        {
            VSDriverSlot slot = info.drivers[i];
            if (slot.state != VSUnitDriverSlotState.Installed)
            {
                textSlots[i].text = CibaLocalization.GetUI("DriverSlot" + slot.state);
                continue;
            }
            VSDriver driver = VSDriverDefine.Get(slot.driverName);
            textSlots[i].text = CibaLocalization.FormatUI("DriverSlot", CibaLocalization.GetCore("Driver", driver.name), slot.level, driver.GetDesc(slot.level),
                driver.GetLevelUpMoneyCost(slot.level, isUnit), driver.GetLevelBlueprintCost(slot.level, isUnit));
        }
    }
}
