/// <summary>
/// The ion-orb and engine-tearer skills use Click; summon and boss-heal use TriggerCast.
/// </summary>
public enum SkillMode
{
    Click,
    Passive,
    TriggerCast,
}
