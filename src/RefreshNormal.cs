/// <summary>
/// Uses the base defaults: shown, enabled and ready, with no state text or timer.
/// </summary>
public class RefreshNormal : ShopRefreshController
{
}
