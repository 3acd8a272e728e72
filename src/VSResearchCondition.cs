/// <summary>
/// What a research asks, from Data/Define/VSResearch: the item it unlocks (its name and kind), the
/// blueprints to gather and the money that unlocking costs.
/// </summary>
public class VSResearchCondition
{
    public string name;
    public GenericType genericType;
    public int blueprint;
    public int cost;
}
