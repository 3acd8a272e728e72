/// <summary>
/// What a mission event may be asked about at the end of a battle.
/// </summary>
public enum QuestType
{
    EnemyTowerKill,
    TowerLive,
    MerchantPass,
    MerchantDead,
}
