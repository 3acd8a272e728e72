public enum UnitClass
{
    Simple,
    Custom,
}
