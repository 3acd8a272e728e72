/// <summary>
/// A unit the player assembles from parts. Only its name is used by the battle's files; the unit
/// editor work fills it in.
/// </summary>
public class CustomUnit : Unit
{
    /// <summary>
    /// Its main frame, which holds its level and star.
    /// </summary>
    public Part rootPart;
}
