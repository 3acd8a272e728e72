/// <summary>
/// Gives read-only star, level and part for computing skill values.
/// </summary>
public interface IPartLevel
{
	int star { get; }
	int level { get; }
	Part part { get; }
}
