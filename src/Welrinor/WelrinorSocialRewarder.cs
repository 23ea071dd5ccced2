using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Welrinor
{
    /// <summary>
    /// Rewards social actions (follow, share, rate...): each action pays its reward once per reward
    /// type; the reward is handed to the social rewards popup, whose collect button grants it.
    /// </summary>
    public class WelrinorSocialRewarder : WelrinorSingleton<WelrinorSocialRewarder>
    {
        public const int GOLD_REWARD = 10;
        public const int LIFE_REWARD = 2;
        const string PP_DONE = "WelrinorSocialRewarder.done";

        public class Reward
        {
            public RewardType type;
            public int quantity;

            public Reward(RewardType type, int quantity)
            {
                this.type = type;
                this.quantity = quantity;
            }
        }

        HashSet<string> done;

        public override void Initialize()
        {
            string saved = ObscuredPrefs.GetString(PP_DONE, string.Empty);
            done = new HashSet<string>(saved.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        public static int GetQuantity(RewardType type)
        {
            return type == RewardType.LIFE ? LIFE_REWARD : GOLD_REWARD;
        }

        public bool IsRewarded(string action, RewardType type)
        {
            if (done == null)
            {
                Initialize();
            }
            return done.Contains(action + "." + type);
        }

        /// <summary>
        /// Called when the player has done a social action; the first time for this action and type
        /// the reward goes to the popup's collect button.
        /// </summary>
        public void ActionDone(string action, RewardType type)
        {
            if (IsRewarded(action, type))
            {
                return;
            }
            done.Add(action + "." + type);
            ObscuredPrefs.SetString(PP_DONE, string.Join(",", done));
            if (SocialRewardsUI.HasInstance)
            {
                SocialRewardsUI.Instance.RewardUser(new Reward(type, GetQuantity(type)));
            }
        }
    }
}
