/*
 * Draws random gifts from a weighted pool and hands them out. Gems and the jackpot go to
 * ItemManager as gems, lives go to ItemManager as lives, and the five boost kinds go to
 * BoostManager through ToBoost. GetRandomGift builds a list in which each allowed type appears as
 * many times as its weight, then picks one entry. GiveGift applies one reward, records its reason
 * with GiftUI and shows it when a GiftUI is in the scene. GiveGifts applies a whole batch and
 * shows it in a single popup.
 */
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Draws random gifts and gives them: gems and lives to ItemManager, boosts to BoostManager.
/// </summary>
public class GiftManager : WelrinorSingleton<GiftManager>
{
    /// <summary>
    /// A jackpot gift with quantity 2 pays 2 × 100 = 200 gems.
    /// </summary>
    public const int JACKPOT_GEMS = 100;

    public enum GiftType
    {
        GEMS,
        LIFE,
        JACKPOT,
        BOMB,
        ARROW,
        FIREBALL,
        SNAKE,
        COLORFUL
    }

    public class GiftReward
    {
        public GiftType type;
        public int quantity;
        public ReasonLabel reason;

        public GiftReward()
        {
        }

        public GiftReward(GiftType type, int quantity, ReasonLabel reason)
        {
            this.type = type;
            this.quantity = quantity;
            this.reason = reason;
        }

        public override string ToString()
        {
            return "+" + quantity + " " + GetName(type);
        }
    }

    /// <summary>
    /// Every entry here has a case in ToBoost, so each drawn boost gift maps to a real boost.
    /// </summary>
    static readonly GiftType[] BOOST_GIFTS = { GiftType.BOMB, GiftType.ARROW, GiftType.FIREBALL, GiftType.SNAKE, GiftType.COLORFUL };

    /// <summary>
    /// The boost a gift type gives, or None for gems, lives and the jackpot.
    /// </summary>
    public static BoostType ToBoost(GiftType type)
    {
        switch (type)
        {
            case GiftType.BOMB: return BoostType.Bomb;
            case GiftType.ARROW: return BoostType.Arrow;
            case GiftType.FIREBALL: return BoostType.Fireball;
            case GiftType.SNAKE: return BoostType.Snake;
            case GiftType.COLORFUL: return BoostType.Magic;
        }
        // GEMS, LIFE and JACKPOT reach this line; GetName relies on None to choose its own label
        // for them.
        return BoostType.None;
    }

    public static string GetName(GiftType type)
    {
        BoostType boost = ToBoost(type);
        if (boost != BoostType.None)
        {
            return boost.GetName();
        }
        // GEMS, and any type not matched above, reads as "Gems".
        return type == GiftType.LIFE ? "Life" : type == GiftType.JACKPOT ? "Jackpot" : "Gems";
    }

    public GiftReward GetRandomGift(bool includeJackpot, bool includeGems, bool includeLife, bool onlyUnlockedBoosts = true)
    {
        // Quantity 1 gives one life or boost, or a single gem-gift amount of gems.
        return GetRandomGift(1, includeJackpot, includeGems, includeLife, onlyUnlockedBoosts);
    }

    /// <summary>
    /// Draws one gift type by weight (gems 3, life 2, each boost 2, jackpot 1) among the kinds
    /// allowed. Boosts and lives come in the given quantity, gems in that many gem-gift amounts.
    /// </summary>
    public GiftReward GetRandomGift(int quantity, bool includeJackpot, bool includeGems, bool includeLife, bool onlyUnlockedBoosts)
    {
        var pool = new List<GiftType>();
        if (includeJackpot)
        {
            pool.Add(GiftType.JACKPOT);
        }
        if (includeGems)
        {
            pool.AddRange(new[] { GiftType.GEMS, GiftType.GEMS, GiftType.GEMS });
        }
        if (includeLife)
        {
            pool.AddRange(new[] { GiftType.LIFE, GiftType.LIFE });
        }
        // Each unlocked boost is added twice. With every kind allowed and all five boosts
        // unlocked, the pool holds 1 + 3 + 2 + 10 = 16 entries, so gems come up 3 times in 16.
        foreach (GiftType gift in BOOST_GIFTS)
        {
            if (!onlyUnlockedBoosts || WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(ToBoost(gift)))
            {
                pool.AddRange(new[] { gift, gift });
            }
        }
        // When nothing is allowed, the draw still returns gems instead of picking from an empty
        // list.
        if (pool.Count == 0)
        {
            pool.Add(GiftType.GEMS);
        }
        GiftType type = WelrinorRandom.pickRandom(pool);
        // For gems the quantity is multiplied by a random entry of AppConfig.GoldGiftQuest:
        // quantity 2 and a drawn 10 give 20 gems. For every other type the quantity passes through
        // unchanged.
        int amount = type == GiftType.GEMS ? quantity * WelrinorRandom.pickRandom(AppConfig.GoldGiftQuest) : quantity;
        return new GiftReward(type, amount, ReasonLabel.Unknown);
    }

    public void AddGems(int amount, ReasonLabel reason)
    {
        WelrinorSingleton<ItemManager>.Instance.AddGems(amount, reason);
    }

    /// <summary>
    /// Adds lives up to the cap.
    /// </summary>
    public void AddLife(int count, ReasonLabel reason)
    {
        WelrinorSingleton<ItemManager>.Instance.AddLife(count);
    }

    public void GiveGift(GiftReward gift)
    {
        GiveGift(gift, true, true, Vector3.zero);
    }

    public void GiveGift(GiftReward gift, Vector3 position)
    {
        GiveGift(gift, true, true, position);
    }

    /// <summary>
    /// Gives the gift; with visual set, the scene's GiftUI (if any) shows it.
    /// </summary>
    public void GiveGift(GiftReward gift, bool visual, bool finalCollection, Vector3 position)
    {
        switch (gift.type)
        {
            case GiftType.GEMS:
                AddGems(gift.quantity, gift.reason);
                break;
            case GiftType.JACKPOT:
                AddGems(gift.quantity * JACKPOT_GEMS, gift.reason);
                break;
            case GiftType.LIFE:
                AddLife(gift.quantity, gift.reason);
                break;
            default:
                // finalCollection goes on to BoostManager. GiveGifts sets it only for the last
                // gift of a batch.
                WelrinorSingleton<BoostManager>.Instance.AddBoost(ToBoost(gift.type), gift.quantity, false, gift.reason, finalCollection);
                break;
        }
        // This runs even when visual is false, so the reasons of batched gifts are recorded too.
        GiftUI.MarkGiven(gift.reason);
        if (visual && WelrinorSingletonScene<GiftUI>.HasInstance)
        {
            WelrinorSingletonScene<GiftUI>.Instance.Show(new List<GiftReward> { gift });
        }
    }

    public void GiveGifts(List<GiftReward> gifts)
    {
        for (int i = 0; i < gifts.Count; i++)
        {
            // Each gift is given without a popup of its own, so the batch is shown once below.
            // Only the last gift gets finalCollection set to true.
            GiveGift(gifts[i], false, i == gifts.Count - 1, Vector3.zero);
        }
        if (WelrinorSingletonScene<GiftUI>.HasInstance)
        {
            WelrinorSingletonScene<GiftUI>.Instance.Show(gifts);
        }
    }
}
