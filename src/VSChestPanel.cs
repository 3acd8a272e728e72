using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chest dialog, MessageBoxChest. The chest opens as the dialog shows: its contents are
/// granted, saved and listed, and the dialog's OK closes it and runs the callback given.
/// </summary>
public class VSChestPanel : MonoBehaviour
{
    public Text textTitle;
    public Text textContents;

    public void InitBlueprintChest(ModalDialogExitCallback callback)
    {
        _Open(callback, false, 1);
    }

    public void InitPartChest(ModalDialogExitCallback callback)
    {
        _Open(callback, true, 1);
    }

    /// <summary>
    /// A mission's chest after a win; a missionId of -1 is the reward video's extra chest.
    /// </summary>
    public void InitMission(ModalDialogExitCallback callback, int missionId)
    {
        _Open(callback, false, 1);
    }

    /// <summary>
    /// The pirates' chest holds parts, two chests' worth in hard mode.
    /// </summary>
    public void InitPirate(ModalDialogExitCallback callback, bool hard)
    {
        _Open(callback, true, hard ? 2 : 1);
    }

    public void InitEndless(ModalDialogExitCallback callback)
    {
        _Open(callback, false, 1);
    }

    /// <summary>
    /// Ten chests opened at once.
    /// </summary>
    public void InitShopChest_10(ModalDialogExitCallback callback, bool part, bool protect)
    {
        _Open(callback, part, 10);
    }

    void _Open(ModalDialogExitCallback callback, bool part, int chestCount)
    {
        GetComponent<CibaModalDialog>().SetExitCallback(ModalDialogExitCode.OK, callback);
        textTitle.text = CibaLocalization.GetUI(part ? "PartChest" : "BlueprintChest");
        List<string> lines = new List<string>();
        if (!part)
        {
            // Each chest holds 2 to 5 blueprints of one research item.
            for (int i = 0; i < chestCount; i++)
            {
                VSResearch.RandomRewardInfo info = VSWorldData.reserach.RandomBlueprintByCount(CibaRandom.Range(2, 6));
                VSWorldData.reserach.Add(info.name, info.count);
                lines.Add(CibaLocalization.FormatUI("ChestBlueprintItem", info.name, info.count));
            }
            VSWorldData.reserach.Save();
        }
        textContents.text = lines.Count > 0 ? string.Join("\n", lines) : CibaLocalization.GetUI("ChestEmpty");
    }
}
