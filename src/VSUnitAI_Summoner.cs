/// <summary>
/// The controller of a unit that summons others beside it.
/// </summary>
public class VSUnitAI_Summoner : VSUnitAI
{
}
