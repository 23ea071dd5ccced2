using Welrinor;

/// <summary>
/// One social action in the social rewards popup (its id names the action), showing the reward it
/// pays in the popup's reward type; a tap reports the action done.
/// </summary>
public class SocialRewardActionButton : WelrinorButtonInteractable
{
    public string actionId;
    public WelrinorText rewardText;

    RewardType rewardType = RewardType.GOLD;

    public void InitGems()
    {
        Init(RewardType.GOLD);
    }

    public void InitLife()
    {
        Init(RewardType.LIFE);
    }

    void Init(RewardType type)
    {
        rewardType = type;
        bool rewarded = WelrinorSingleton<WelrinorSocialRewarder>.Instance.IsRewarded(actionId, type);
        rewardText.Set(rewarded ? "-" : "+" + WelrinorSocialRewarder.GetQuantity(type));
    }

    protected override void OnClick()
    {
        base.OnClick();
        WelrinorSingleton<WelrinorSocialRewarder>.Instance.ActionDone(actionId, rewardType);
        Init(rewardType);
    }
}
