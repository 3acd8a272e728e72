/// <summary>
/// Gives a characteristic the level and star that its value grows with.
/// </summary>
public interface ICharProvider
{
    int GetLevel();

    int GetStar();
}
