/// <summary>
/// Something a mission adds to its battle (waves, convoys, towers), started with the parameter
/// string of the mission's data and run every frame.
/// </summary>
public abstract class MissionEvent
{
    public abstract void OnStart(VSMissionData.Mission mission, string paramStr);

    public abstract void OnUpdate();

    /// <summary>
    /// How many bosses the event sends in all.
    /// </summary>
    public virtual int GetBossCount()
    {
        return 0;
    }

    /// <summary>
    /// Whether the event fulfilled the quest.
    /// </summary>
    public virtual bool QuestCompleteTest(QuestType questType, int param)
    {
        return false;
    }
}
