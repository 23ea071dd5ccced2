using Welrinor;

/// <summary>
/// Older coin interface of the gem-purchase dialog; coins are the player's gems.
/// </summary>
public class CoinManager : WelrinorSingleton<CoinManager>
{
    public bool Subtract(int amount)
    {
        return WelrinorSingleton<ItemManager>.Instance.TrySpendGems(amount, ReasonLabel.Unknown);
    }
}
