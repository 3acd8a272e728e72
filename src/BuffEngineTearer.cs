/// <summary>
/// The debuff an engine tearer missile puts on a unit. Its effect belongs to the skills work.
/// </summary>
public class BuffEngineTearer : Buff
{
}
