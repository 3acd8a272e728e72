/// <summary>
/// When a dialog stage plays: while a mission is prepared, or after a battle is won; the stage's
/// parameter is the mission.
/// </summary>
public enum VSDialogCondition
{
    MissionPrepare,
    BattleWin,
}
