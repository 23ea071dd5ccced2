/*
 * Hosts a social-reward panel that stays hidden until asked for. Awake hides the panel, its
 * tweener and its collect button, and caches the child action buttons. Show sets up those buttons
 * for a reward type, activates the panel and reveals the collect button once the slide-in tween
 * ends. RewardUser, Close and the pending-reward queries all go through the cached CollectReward
 * child.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialRewardsUI : Welrinor.WelrinorSingletonSafe<SocialRewardsUI> {

    public PlaneTweener myTweener;

    CollectReward rewarderCollectBtn;
    SocialRewardActionButton[] socialButtons;

    public bool IsRewardPending {
        // Reads the collect button cached in Awake, so it needs Awake to have run first.
        get { return rewarderCollectBtn.IsRewardPending; }
    }

    void Awake () {
        base.Awake();
        gameObject.SetActive(false);
        myTweener.gameObject.SetActive(false);

        // The true argument finds inactive children, which is needed because the panel was
        // deactivated just above.
        socialButtons = GetComponentsInChildren<SocialRewardActionButton>(true);
        rewarderCollectBtn = GetComponentInChildren<CollectReward>(true);
        rewarderCollectBtn.gameObject.SetActive(false);
    }

    public void Show (Welrinor.RewardType type) {

        rewarderCollectBtn.SetRewardType(type);
        foreach(SocialRewardActionButton rb in socialButtons) {
            if(rb != null) {
                // Only GOLD and LIFE set up the buttons, with GOLD mapping to InitGems; any other
                // type leaves them as they were last set.
                switch(type) {
                    case Welrinor.RewardType.GOLD:
                        rb.InitGems();
                        break;
                    case Welrinor.RewardType.LIFE:
                        rb.InitLife();
                        break;
                }
            }
        }

        gameObject.SetActive(true);
        // The collect button appears only in the tween's completion callback, after the panel has
        // finished sliding in.
        myTweener.Show(() => {
            rewarderCollectBtn.Show();
        });

    }

    public void RewardUser (Welrinor.WelrinorSocialRewarder.Reward reward) {
        // The this != null check uses Unity's overloaded equality, so a destroyed panel counts as
        // null and the reward is skipped.
        if(this != null && reward != null) {
            rewarderCollectBtn.Show(reward);
        }
    }

    public void Close() {
        if(this == null) return;

        if(myTweener != null) {
            myTweener.Close();
        }
        rewarderCollectBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked with no subscribers and no null check.
    /// </summary>
    public static System.Action RewardStatusChanged = () => {};

    public bool IsCollectButtonActive (Welrinor.RewardType rewardType) {
        return rewarderCollectBtn.IsRewardPening(rewardType);
    }
}
