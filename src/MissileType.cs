/// <summary>
/// Normal missiles fly on along their heading; GuideAuto ones find the nearest enemy and steer.
/// </summary>
public enum MissileType
{
    Normal,
    GuideAuto,
}
