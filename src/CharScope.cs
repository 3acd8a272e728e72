/// <summary>
/// Scope values with two members, Self and Global, numbered 0 and 1.
/// </summary>
public enum CharScope
{
    Self,
    Global,
}
