using Welrinor;

/// <summary>
/// Told how the current level is played: boosts used and the continue offers shown, declined,
/// bought and taken by video. Nothing in the game reads this account, so nothing is kept.
/// </summary>
public class LevelPlayMonitor : WelrinorSingleton<LevelPlayMonitor>
{
    public void BoostUsed(BoostType boost)
    {
    }

    public void ContinueShown(int price)
    {
    }

    public void ContinueDeclined(int price)
    {
    }

    public void ContinuePurchased(int price)
    {
    }

    public void ContinuedByVideo(int balls)
    {
    }
}
