/// <summary>
/// A plain IPartLevel holding a level, a star and an optional part, set by the constructor and
/// changeable afterwards.
/// </summary>
public class VirtualPartLevel : IPartLevel {
	public VirtualPartLevel(int level, int star, Part part = null) {
		this.level = level;
		this.star = star;
		this.part = part;
	}

	#region IPartLevel implementation

	public int star { get;set; }

	public int level { get;set; }

	public Part part { get;set; }

	#endregion
}
