/// <summary>
/// How an enemy commander plays: how early it rushes and how much it cheats.
/// </summary>
public class AIPreference
{
    public int rushLevel;
    public int cheatLevel;
}
