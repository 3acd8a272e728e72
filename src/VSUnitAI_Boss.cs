/// <summary>
/// The controller of a boss: it fights down its lane as any unit does, and below a third of its hp
/// casts its BossRestoreHp skill. bossCount counts the bosses on the field, which mission events
/// wait on between waves.
/// </summary>
public class VSUnitAI_Boss : VSUnitAI
{
    public static int bossCount;

    Skill _restoreHp;
    bool _counted;

    public override void Init(SimpleUnitBase enemyBase, int player, int chl)
    {
        base.Init(enemyBase, player, chl);
        _restoreHp = unit.skillList.Get("BossRestoreHp");
        if (!_counted)
        {
            _counted = true;
            bossCount++;
        }
    }

    void OnDestroy()
    {
        if (_counted)
        {
            bossCount--;
        }
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        if (_restoreHp != null && unit.curHp < unit.hp / 3)
        {
            _restoreHp.Cast();
        }
        return base.CmdUpdate_VSMove(cmd, firstIn);
    }
}
