/// <summary>
/// Unlock operation for units, base skills and turrets. The check needs the item's research to be
/// ready and its cost to be within the player's money. The action checks again and skips an item
/// already in the fleet. Otherwise it pays the research cost unless that cost is zero, then
/// completes the research and adds the item to the fleet. Finally it refreshes the source and tells
/// the fleet UI that this item type changed.
/// </summary>
public class VS2GenericOperButtonInfoUnlock : VS2GenericOperButtonInfo {
    public VS2GenericOperButtonInfoUnlock(System.Action<VS2GenericOperButton> onClickPost) {
        this.name = "Unlock";
        this.onClick = OnClick;
        this.onCheck = OnCheck;
        if (onClickPost != null) {
            this.onClick += onClickPost;
        }
    }

    public static void OnClick(VS2GenericOperButton operButton) {
        if (!OnCheck(operButton)) {
            return;
        }

        VS2GenericSource source = operButton.panelInfo.source;
        // Looked up before the type branches, so each branch pays the same research condition's
        // cost.
        VSResearchCondition cond = VSWorldData.reserach.GetResearchCondition(source.name);

        if (source.type == GenericType.Unit) {
            if (VSWorldData.fleet.GetUnitInfo(source.name) != null) {
                return;
            }

            // A zero cost unlocks without calling CostMoney. A failed payment leaves research and
            // fleet unchanged, but the steps after the branches still run.
            if (cond.cost == 0 || VSWorldData.account.CostMoney(cond.cost)) {
                VSWorldData.reserach.Complete(cond.name);
                VSWorldData.fleet.UnlockUnit(source.name);

                // For units this refresh and event also run again after the branch, so a unit
                // unlock raises the change event twice.
                source.Refresh();
                VS2FleetUIEvent.ChangeItemType(source.type);
            }

        } else if (source.type == GenericType.BaseSkill) {
            if (VSWorldData.fleet.GetSkillInfo(source.name) != null) {
                return;
            }

            if (cond.cost == 0 || VSWorldData.account.CostMoney(cond.cost)) {
                VSWorldData.reserach.Complete(cond.name);
                VSWorldData.fleet.UnlockSkill(source.name);
            }
        } else if (source.type == GenericType.Turret) {
            if (VSWorldData.fleet.GetTurretInfo(source.name) != null) {
                return;
            }

            if (cond.cost == 0 || VSWorldData.account.CostMoney(cond.cost)) {
                VSWorldData.reserach.Complete(cond.name);
                VSWorldData.fleet.UnlockTurret(source.name);
            }
        }

        // Runs after any branch that did not return early, whether the payment went through or
        // not, so the unlock sound plays in both cases.
        source.Refresh();
        VS2FleetUIEvent.ChangeItemType(source.type);
        VSAudioPlayer.PlayOneShot(VSAudio.UIUnlock, 1.0f);
    }

    public static bool OnCheck(VS2GenericOperButton operButton) {
        VS2GenericSource source = operButton.panelInfo.source;
        VSResearchCondition cond = VSWorldData.reserach.GetResearchCondition(source.name);

        bool isReady = VSWorldData.reserach.IsResearchReady(source.name);
        if (isReady == false) {
            operButton.errorMsg = CibaLocalization.GetScene("NoEnoughBlueprint");
            return false;
        }

        // Only compares the cost with the balance; the money is taken in OnClick.
        if (cond.cost > VSWorldData.account.money) {
            operButton.errorMsg = CibaLocalization.GetScene("NoEnoughMoney");
            return false;
        }

        return true;
    }
}
