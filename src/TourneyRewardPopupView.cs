/*
 * Shows the rewards from the player's previous tourney as chests and hands them out. Show and
 * Initialize read PreviousTourneyPlayerReward from the tourney manager, and TestTourneyReward
 * takes a given reward instead. Only league and global prizes get a chest; country and premium
 * only set their rank text. Each chest's view stays in RewardViewList until it is clicked,
 * GiveRewards runs, or OnClose gives the rest in one batch. Hide then marks the previous reward as
 * collected.
 */
using System;
using System.Collections.Generic;
using Welrinor;
using Welrinor.Mogas.API;
using UnityEngine;

public class TourneyRewardPopupView : EverActivePopup {
    public TourneyRewardView LeagueRewardView;
    public TourneyRewardView GlobalRewardView;
    public TourneyRewardView PremiumRewardView;
    public Transform LeagueRewardParent;
    public Transform GlobalRewardParent;
    public Transform PremiumRewardParent;
    public WelrinorText TotalStars;
    public WelrinorText LeagueRank;
    public WelrinorText GlobalRank;
    public WelrinorText PremiumRank;
    public WelrinorText CountryRank;

    [SerializeField] private GameObject GoldenChest;
    [SerializeField] private GameObject SilverChest;
    [SerializeField] private GameObject BronzeChest;
    [SerializeField] private GameObject WoodenChest;
    /// <summary>
    /// Views whose rewards are still pending. Initialize or TestTourneyReward must create it before
    /// PopulateChests, because AddChest adds to it.
    /// </summary>
    private List<TourneyRewardView> RewardViewList;

    [SerializeField]
    private GameObject TintBg;

    public void Initialize()
    {
        RewardViewList = new List<TourneyRewardView>();
        // Only the parts of this reward are null-checked, not the reward object itself.
        PopulateChests(WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.PreviousTourneyPlayerReward);
    }

    public void TestTourneyReward(PlayerReward pr)
    {
        TintBg.SetActive(true);
        RewardViewList = new List<TourneyRewardView>();
        PopulateChests(pr);
        base.Show();
    }

    private void PopulateChests(PlayerReward previousTourneyPlayerReward) {

        if(previousTourneyPlayerReward.League != null) {
            AddChest(previousTourneyPlayerReward.League,LeagueRewardView,LeagueRewardParent);
            LeagueRank.Set((previousTourneyPlayerReward.League.Rank).ToString());
        } else {
            // When there is no prize, league rank shows "50+" and the other ranks show "100+".
            LeagueRank.Set("50+");
        }

        if(previousTourneyPlayerReward.Global != null) {
            AddChest(previousTourneyPlayerReward.Global,GlobalRewardView,GlobalRewardParent);
            GlobalRank.Set(previousTourneyPlayerReward.Global.Rank.ToString());
        } else {
            GlobalRank.Set("100+");
        }

        if(previousTourneyPlayerReward.Country != null) {
            CountryRank.Set(previousTourneyPlayerReward.Country.Rank.ToString());
        } else {
            CountryRank.Set("100+");
        }

        if(previousTourneyPlayerReward.Premium != null) {
            PremiumRank.Set(previousTourneyPlayerReward.Premium.Rank.ToString());
        } else {
            PremiumRank.Set("100+");
        }

    }

    /// <summary>
    /// Builds the chest's reward list from prize.PowerUp random gifts merged by type, plus one GEMS
    /// entry of prize.Coin. Example: PowerUp 3 drawing types A, A, B gives A (quantities summed),
    /// B, then GEMS. PowerUp 0 gives gems only.
    /// </summary>
    private void AddChest(PrizePattern prize,TourneyRewardView rewardView,Transform rewardParent) {
        TintBg.SetActive(true);
        List<GiftManager.GiftReward> rewards = new List<GiftManager.GiftReward>();
        for (int i = 0; i < prize.PowerUp; i++) {
            GiftManager.GiftReward gift = WelrinorSingleton<GiftManager>.Instance.GetRandomGift(1, false, false, true,false);
            if (rewards.Exists(g => g.type == gift.type))
                rewards.Find(g => g.type == gift.type).quantity += gift.quantity;
            else
                rewards.Add(gift);
        }
        rewards.Add(new GiftManager.GiftReward(GiftManager.GiftType.GEMS, prize.Coin, ReasonLabel.Premiumtourney));

        // Checks ranks 1, 2 and 3 in that order. A RankRange covering ranks 2 to 5 gets the silver
        // chest, and a range without 1 to 3 gets the wooden one.
        if(prize.RankRange.Contains(1)) {
            rewardView.Chest = Instantiate(GoldenChest, rewardParent);
        }else if(prize.RankRange.Contains(2)) {
            rewardView.Chest = Instantiate(SilverChest, rewardParent);
        } else if(prize.RankRange.Contains(3)) {
            rewardView.Chest = Instantiate(BronzeChest, rewardParent);
        } else {
            rewardView.Chest = Instantiate(WoodenChest, rewardParent);
        }

        rewardView.Chest.transform.localPosition = new Vector3(0f,-60f,0f);
        rewardView.SkeletonAnimation = rewardView.Chest.GetComponent<Spine.Unity.SkeletonAnimation>();
        rewardView.Chest.SetActive(true);
        rewardView.Reward = rewards;
        rewardView.Clicked += OnRewardClick;
        RewardViewList.Add(rewardView);

        rewardView.gameObject.SetActive(true);
    }

    /// <summary>
    /// The view raises Clicked before it gives its own gifts. Removing it here keeps GiveRewards
    /// and OnClose from handing those gifts out again.
    /// </summary>
    private void OnRewardClick(TourneyRewardView rewardView) {
        rewardView.Clicked -= OnRewardClick;
        RewardViewList.Remove(rewardView);
    }

    /// <summary>
    /// Starts the chest opening on every pending view. It then empties the list, so a later OnClose
    /// gives nothing extra.
    /// </summary>
    public void GiveRewards() {
        foreach(TourneyRewardView reward in RewardViewList) {
            reward.GiveChestRewrads();
        }
        RewardViewList.Clear();
    }

    public void OnClose() {
        if(RewardViewList != null && RewardViewList.Count > 0) { //Collect Remaining.
            //Needed while giving rewards multiple at same location, so they can be group together.
            List<GiftManager.GiftReward> totalRewards = new List<GiftManager.GiftReward>();
            // Merges each view's rewards into one list, unsubscribes it and destroys its chest
            // before the single GiveGifts call.
            foreach(TourneyRewardView reward in RewardViewList) {
                AddRewardsTo(totalRewards,reward.Reward);
                reward.Clicked -= OnRewardClick;
                if(reward.Chest != null)
                    Destroy(reward.Chest);
            }
            WelrinorSingleton<GiftManager>.Instance.GiveGifts(totalRewards);
            RewardViewList.Clear();
        }
        Hide();
    }

    /// <summary>
    /// Merges by type: a gift whose type is already present adds its quantity to that entry;
    /// otherwise the gift object itself is added. Clearing individual empties the view's Reward
    /// list, so those rewards cannot be given again.
    /// </summary>
    private void AddRewardsTo(List<GiftManager.GiftReward> final,List<GiftManager.GiftReward> individual) {
        foreach(GiftManager.GiftReward gift in individual) {
            if(final.Exists(g => g.type == gift.type))
                final.Find(g => g.type == gift.type).quantity += gift.quantity;
            else
                final.Add(gift);
        }
        individual.Clear();
    }

    public void Hide() {
        // Set on every hide, whether or not any reward was given.
        WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.IsPreviousRewardCollected = true;
        TintBg.SetActive(false);
        base.Hide();
    }

    /// <summary>
    /// Rebuilds the chests from the manager's data each time the popup is shown.
    /// </summary>
    public void Show() {
        Initialize();
        base.Show();
    }
}
