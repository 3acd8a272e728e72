/*
 * Level-up operation. The check blocks a stored level of 30 or more, a non-base item already at
 * the base's level, and a cost above the player's money, writing the matching error message onto
 * the button. The action checks again, pays the cost, raises the stored level, and for units,
 * bases and turrets also raises the model's level and recalculates it; for base skills only the
 * stored level changes. It then saves the fleet and refreshes the panel.
 */
using System;

public class VS2GenericOperButtonInfoLevelUp : VS2GenericOperButtonInfo {
    public VS2GenericOperButtonInfoLevelUp(Action<VS2GenericOperButton> onClickPost) {
        this.name = "LevelUp";
        this.onClick = OnClick;
        this.onCheck = OnCheck;
        if (onClickPost != null) {
            // += makes a multicast delegate, so the caller's action runs after OnClick on every
            // click, including a click where OnClick returned early.
            this.onClick += onClickPost;
        }
    }

    public static void OnClick(VS2GenericOperButton operButton) {
        // The button only calls onClick when interactable, but checking again here means a direct
        // call can't pay for a blocked level.
        if (!OnCheck(operButton)) {
            return;
        }

        VS2GenericSource source = operButton.panelInfo.source;

        // Read before any level changes, so this is the price of leaving the current level.
        int cost = source.levelUpMoneyCost;
        if (VSWorldData.account.Cost(AccountType.Money, cost)) {
            if (source.type == GenericType.Unit) {
                VSPlayerUnitInfo info = VSWorldData.fleet.GetUnitInfo(source.name);
                info.level++;
                source.unit.level += 1;
                source.unit.GetComponent<Part>().LevelUp(1);
                source.unit.Recalc();
            } else if (source.type == GenericType.Base) {
                VSWorldData.fleet.baseInfo.level++;
                VSWorldData.tech.Check();
                source.unit.level += 1;
                source.unit.GetComponent<Part>().LevelUp(1);
                source.unit.Recalc();
            } else if (source.type == GenericType.Turret) {
                VSPlayerUnitInfo info = VSWorldData.fleet.GetTurretInfo(source.name);
                info.level++;
                source.unit.level += 1;
                source.unit.GetComponent<Part>().LevelUp(1);
                source.unit.Recalc();
            } else if (source.type == GenericType.BaseSkill) {
                VSPlayerUnitInfo info = VSWorldData.fleet.GetSkillInfo(source.name);
                info.level++;
            }

            VSWorldData.fleet.Save();
            VSAudioPlayer.PlayOneShot(VSAudio.UILevelUp);
            operButton.panelInfo.Refresh();
        }
    }

    public static bool OnCheck(VS2GenericOperButton operButton) {
        VS2GenericSource source = operButton.panelInfo.source;
        if (source.levelBase >= 30) {
            operButton.errorMsg = CibaLocalization.GetScene("MaxLevelLimit");
            return false;
        }

        if (source.type != GenericType.Base) {
            // A non-base item can't pass the base's level; with base level 5, a unit at level 5 is
            // blocked and a unit at level 4 may go up.
            if (source.levelBase >= VS2FleetMain.instance.playerData.fleet.baseInfo.level) {
                operButton.errorMsg = CibaLocalization.GetScene("BaseLevelLimit");
                return false;
            }
        }

        int cost = source.levelUpMoneyCost;
        if (cost > VSWorldData.account.money) {
            operButton.errorMsg = CibaLocalization.GetScene("NoEnoughMoney");
            return false;
        }

        return true;
    }
}
