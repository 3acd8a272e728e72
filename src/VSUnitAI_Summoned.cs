/// <summary>
/// The controller of a unit summoned beside another; it keeps its summoner.
/// </summary>
public class VSUnitAI_Summoned : VSUnitAI
{
    protected VSUnitAI_Summoner _summoner;

    public virtual void Init(SimpleUnitBase enemyBase, int player, int chl, VSUnitAI_Summoner summoner)
    {
        base.Init(enemyBase, player, chl);
        _summoner = summoner;
    }

    /// <summary>
    /// Starts again for a unit taken back from the pool.
    /// </summary>
    public virtual void Reinit(SimpleUnitBase enemyBase, int player, int chl, VSUnitAI_Summoner summoner)
    {
        base.Init(enemyBase, player, chl);
        _summoner = summoner;
    }
}
