/// <summary>
/// The controller of a tower that a mission event places in a lane: it stands where it is put and
/// fires at any enemy in its reach.
/// </summary>
public class VSUnitAI_Tower : VSUnitAI
{
    public void Init(int player, int chl)
    {
        Init(VS2BattleMain.instance.unitBase[1 - player].unitBase[chl], player, chl);
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        unit.Fire(FireControl.Hold);
        return true;
    }
}
