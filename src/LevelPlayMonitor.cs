using System.Collections.Generic;
using Welrinor;

/// <summary>
/// Keeps account of how the current level is played: boosts used and the continue offers shown,
/// declined, bought and taken by video. The account starts over when the current level changes.
/// </summary>
public class LevelPlayMonitor : WelrinorSingleton<LevelPlayMonitor>
{
    private readonly List<BoostType> boostsUsed = new List<BoostType>();

    public int Level { get; private set; }
    public IList<BoostType> BoostsUsed { get { return boostsUsed.AsReadOnly(); } }
    public int ContinuesShown { get; private set; }
    public int ContinuesDeclined { get; private set; }
    public int ContinuesPurchased { get; private set; }
    public int GemsSpentOnContinues { get; private set; }
    public int VideoContinues { get; private set; }
    public int VideoBalls { get; private set; }

    public void BoostUsed(BoostType boost)
    {
        Track();
        boostsUsed.Add(boost);
    }

    public void ContinueShown(int price)
    {
        Track();
        ContinuesShown++;
    }

    public void ContinueDeclined(int price)
    {
        Track();
        ContinuesDeclined++;
    }

    public void ContinuePurchased(int price)
    {
        Track();
        ContinuesPurchased++;
        GemsSpentOnContinues += price;
    }

    public void ContinuedByVideo(int balls)
    {
        Track();
        VideoContinues++;
        VideoBalls += balls;
    }

    private void Track()
    {
        if (Level == GlobalData.GetCurrentLevel())
        {
            return;
        }
        Level = GlobalData.GetCurrentLevel();
        boostsUsed.Clear();
        ContinuesShown = ContinuesDeclined = ContinuesPurchased = GemsSpentOnContinues = VideoContinues = VideoBalls = 0;
    }
}
