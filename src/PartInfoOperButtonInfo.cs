/*
 * Describes one operation button: the name used for its icon and title, the click and error
 * sounds, the click action, and a check that decides whether it is enabled. The LevelUp variant
 * raises the part by one level for money, within the limits its check applies.
 */
using UnityEngine;

public class PartInfoOperButtonInfo
{
    public string name = "Close";

    public VSAudio audioClick = VSAudio.UIButtonClick;
    public VSAudio audioError = VSAudio.UIError;

    public System.Action<PartInfoOperButton> onClick;
    public System.Func<PartInfoOperButton, bool> onCheck;
}

public class PartInfoOperButtonInfoLevel : PartInfoOperButtonInfo
{
    public PartInfoOperButtonInfoLevel(System.Action<PartInfoOperButton> onClickPost)
    {
        name = "LevelUp";
        onClick = OnClick;
        onCheck = OnCheck;

        // onClickPost joins the delegate after the level-up logic, so it runs whether or not the
        // purchase succeeded.
        if(onClickPost != null)
            onClick += onClickPost;
    }

    public static void OnClick(PartInfoOperButton partOperButton)
    {
        Part part = partOperButton.panelPartInfo.part;
        PartData data = VSWorldData.partWarehouse.Get(part.id);

        int cost = VSConst.GetPartLevelUpCost(data);

        // At level 30 or above nothing is charged and nothing changes.
        if(data.level >= 30)
            return;

        // 解锁就得扣钱
        if(VSWorldData.account.Cost(AccountType.Money, cost, false))
        {
            // Only a successful charge levels the part up. The whole unit is recalculated when the
            // part is on one, and otherwise the part alone.
            part.LevelUp(1);

            if(part.unit != null)
                part.unit.Recalc();
            else
                part.RecalcSinglePartForShow();

            // Copies the new level back into the warehouse record.
            data.level = part.level;
        }
    }

    public static bool OnCheck(PartInfoOperButton partOperButton)
    {
        Part part = partOperButton.panelPartInfo.part;
        PartData data = VSWorldData.partWarehouse.Get(part.id);
        if(data.level >= 30)
        {
            partOperButton.errorMsg = CibaLocalization.GetScene("MaxLevelLimit");
            return false;
        }

        if(part.unit != null)
        {
            // The root part is limited by the base level and the other parts by the root's level,
            // so a part already at the root's level cannot go higher.
            Part mainFrame = part.unit.rootPart;

            // 如果是基地不受装备的主机等级影响
            if(part == mainFrame)
            {
                if(part.level >= VSWorldData.fleet.baseInfo.level)
                {
                    partOperButton.errorMsg = CibaLocalization.GetScene("BaseLevelLimit");
                    return false;
                }
            }
            else if(data.level >= mainFrame.level)
            {
                partOperButton.errorMsg = CibaLocalization.GetScene("MainFrameLevelLimit");
                return false;
            }
        }

        int cost = VSConst.GetPartLevelUpCost(data);
        if(VSWorldData.account.money < cost)
        {
            partOperButton.errorMsg = CibaLocalization.GetScene("NoEnoughMoney");
            return false;
        }

        return true;
    }
}
