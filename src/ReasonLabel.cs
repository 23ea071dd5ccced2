/// <summary>
/// Why gems, lives, spins or boosts were added or spent; passed on to analytics and to first-gift checks.
/// </summary>
public enum ReasonLabel
{
    Unknown,
    Purchased,
    BoostBuy,
    ContinueBuy,
    LifeBuy,
    SpinWheelBuy,
    SpinWheelGift,
    QuestGift,
    SocialReward,
    Premiumtourney
}
