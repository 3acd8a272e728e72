using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item's drivers: each of its slots, locked, empty or holding a driver at its level, with what
/// the driver gives and what its next level costs in money and blueprints. A click on an installed
/// slot levels its driver up for that cost, paid in the item's blueprints; one on an empty slot
/// draws a driver for it.
/// </summary>
public class VSMsgBoxDriverUp : MonoBehaviour
{
    public Text textTitle;
    public Text[] textSlots;

    VS2GenericSource _source;

    public void Init(VS2GenericSource source)
    {
        _source = source;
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

    public void OnClickSlot(int index)
    {
        bool isUnit = _source.type != GenericType.BaseSkill;
        VSDriverSlot slot = VSWorldData.driver.GetOrNew(_source.genericName, isUnit).drivers[index];
        if (slot.state == VSUnitDriverSlotState.Installed)
        {
            VSDriver driver = VSDriverDefine.Get(slot.driverName);
            int blueprint = driver.GetLevelBlueprintCost(slot.level, isUnit);
            bool noBlueprint = VSWorldData.reserach[_source.name] < blueprint;
            if (noBlueprint || !VSWorldData.account.CostMoney(driver.GetLevelUpMoneyCost(slot.level, isUnit)))
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene(noBlueprint ? "NoEnoughBlueprint" : "NoEnoughMoney"));
                return;
            }
            VSWorldData.reserach.Add(_source.name, -blueprint);
            slot.level++;
        }
        else if (slot.state == VSUnitDriverSlotState.Empty)
        {
            VSDriver driver = VSDriverDefine.RandomDriver(_source);
            if (driver == null)
                return;
            slot.state = VSUnitDriverSlotState.Installed;
            slot.driverName = driver.name;
            slot.level = 1;
        }
        else
        {
            // No code says what opens a locked slot.
            return;
        }
        VSWorldData.driver.Save();
        VSWorldData.account.Save();
        VSWorldData.reserach.Save();
        Init(_source);
    }
}
