/*
 * Button holding at most one pending coin reward and one pending life reward. Show stores a
 * reward, sets the icon and quantity and activates the button; a click grants the stored reward of
 * the type chosen by SetRewardType, clears it and closes the button. Both paths then invoke
 * SocialRewardsUI.RewardStatusChanged.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class CollectReward : WelrinorButtonInteractable {
    public Image icon;
    public WelrinorText quantity;

    private RewardType showForType;
    private WelrinorSocialRewarder.Reward coinReward;
    private WelrinorSocialRewarder.Reward lifeReward;

    /// <summary>
    /// Checks only the type set by SetRewardType; any other type gives false.
    /// </summary>
    public bool IsRewardPending {
        get {
            if (showForType == RewardType.LIFE) {
                return (lifeReward != null);
            } else if (showForType == RewardType.GOLD) {
                return (coinReward != null);
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// The same check for a given type, independent of showForType.
    /// </summary>
    public bool IsRewardPening(RewardType rewardType) {
        if (rewardType == RewardType.GOLD) {
            return (coinReward != null);
        } else if (rewardType == RewardType.LIFE) {
            return (lifeReward != null);
        } else {
            return false;
        }
    }

    public void SetRewardType(RewardType rewardType) {
        showForType = rewardType;
    }

    public void Show() {
        // Shows the stored reward of the current type again; does nothing when none is pending.
        if (IsRewardPending) {
            Show(showForType == RewardType.GOLD ? coinReward : lifeReward);
        }
    }

    public void Show(WelrinorSocialRewarder.Reward reward) {
        // Any type other than LIFE is stored as the coin reward and replaces an earlier one.
        if (reward.type == RewardType.LIFE) {
            lifeReward = reward;
        } else {
            coinReward = reward;
        }

        // Only GOLD and LIFE set the icon, so another type keeps the previous sprite.
        if (reward.type == RewardType.GOLD) {
            icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldIcon;
        } else if (reward.type == RewardType.LIFE) {
            icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.questBoostIcon.life;
        }
        quantity.Set(reward.quantity.ToString());

        gameObject.SetActive(true);
        SocialRewardsUI.RewardStatusChanged.Invoke();
    }

    protected override void OnClick() {
        base.OnClick();

        // A click grants only the reward of showForType; a stored reward of the other type stays
        // pending. Gold is added as gems through GiftManager.
        if (showForType == RewardType.LIFE) {
            if (lifeReward != null) {
                WelrinorSingleton<ItemManager>.Instance.AddLife(lifeReward.quantity);
                lifeReward = null;
            }
        } else if (showForType == RewardType.GOLD) {
            if (coinReward != null) {
                WelrinorSingleton<GiftManager>.Instance.AddGems(coinReward.quantity, ReasonLabel.SocialReward);
                coinReward = null;
            }
        }
        // The button closes whether or not anything was granted.
        gameObject.GetComponent<TweenMe>().CloseDisable();
        SocialRewardsUI.RewardStatusChanged.Invoke();
    }

    private void OnDestroy() {
        LeanTween.cancel(gameObject);
    }
}
