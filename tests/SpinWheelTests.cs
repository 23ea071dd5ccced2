/*
 * Tests for the spin wheel: the daily free spin, its level lock, its prizes and the rising price
 * of bought spins. StartAtMap waits for the map's spin button; OpenWheel seeds Unity's Random
 * before tapping so each test gets the same prize. Spin derives the prize from the wheel's stopped
 * angle. The free spin is gated by an event under SpinWheelUI.MY_EVENT_KEY, which tests make ready
 * by setting its hours to 0 and then reloading the map.
 */
using UnityEngine;
using AppConfig_;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;
using Xunit;

public class SpinWheelTests : World
{
    /// <summary>
    /// Sum of bomb and magic counts, since the gems prize adds one boost of either kind.
    /// </summary>
    private int Boosts => BoostManager.Instance.GetBoostCount(BoostType.Bomb) + BoostManager.Instance.GetBoostCount(BoostType.Magic);

    /// <summary>Starts a game saved at that level and goes to the map through the menu's Play.</summary>
    private void StartAtMap(int level)
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, level);
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<SpinWheelButton>() != null, 10f));
    }

    private static void ReloadMap()
    {
        // Reloads the map through the loading effect so its start, which grants the free spin,
        // runs again.
        WelrinorLoading.Instance.ShowLevelLoadingEffect(Constants.Levels.MAP);
        Host.Run(1f);
    }

    /// <summary>Taps the map's button; the seed picks the prize the wheel is armed with.</summary>
    private static SpinWheelUI OpenWheel(int seed = 0)
    {
        Random.InitState(seed);
        Assert.True(GameHost.Tap("SpinWheelButton"));
        return Object.FindObjectOfType<SpinWheelUI>();
    }

    /// <summary>Taps Spin and waits until the wheel stops; the prize of the section it stopped on.</summary>
    private static GiftManager.GiftType Spin(SpinWheelUI ui)
    {
        Assert.True(GameHost.Tap("SpinButton"));
        // The spin is taken at once and the wheel cannot be closed while turning; four seconds let
        // it stop.
        Assert.Equal(0, ItemManager.Spins);
        Assert.False(ui.close.IsInteractable);
        Host.Run(4f);
        // Eight sections of 45 degrees: 92 degrees gives 2.04, rounded to section 2, and 350 gives
        // 7.78, rounded to 8, which the modulo wraps back to section 0.
        return ui.GetPrize(Mathf.RoundToInt(ui.wheel.wheel.localEulerAngles.z / 45f) % 8);
    }

    [Fact]
    public void MapButtonGrantsOneFreeSpinADayThatTheWheelOffers()
    {
        StartAtMap(15);
        // Level 15 is the first level with the wheel, and reaching the map grants one spin.
        Assert.Equal(1, ItemManager.Spins);

        SpinWheelUI ui = OpenWheel();
        Assert.True(ui.spinButton.IsInteractable());
        Assert.False(ui.buySpinButton.gameObject.activeInHierarchy);
        // Closing and reopening keeps the unused spin, so Spin stays usable.
        Assert.True(GameHost.Tap("CloseButton"));
        Assert.False(ui.gameObject.activeSelf);
        Assert.True(GameHost.Tap("SpinWheelButton"));
        Assert.True(ui.spinButton.IsInteractable());

        // A spent spin is not given back by a reload while the day's event is not ready.
        ItemManager.Instance.SpendSpin(1);
        ReloadMap();
        Assert.Equal(0, ItemManager.Spins);

        WelrinorEventManager.Instance.ResetRegisterEventHours(SpinWheelUI.MY_EVENT_KEY, 0);
        ReloadMap();
        Assert.Equal(1, ItemManager.Spins);

        // A free spin does not pile up on one still waiting.
        WelrinorEventManager.Instance.ResetRegisterEventHours(SpinWheelUI.MY_EVENT_KEY, 0);
        ReloadMap();
        Assert.Equal(1, ItemManager.Spins);
        Assert.False(WelrinorEventManager.Instance.IsReady(SpinWheelUI.MY_EVENT_KEY));
    }

    [Fact]
    public void MapsFreeSpinBringsThePriceBackToItsFirstStep()
    {
        // Buy index 3 is saved before the start; the free spin must bring the price back to 15.
        ObscuredPrefs.SetInt(SpinWheelUI.BUY_INDEX_KEY, 3);
        StartAtMap(15);
        SpinWheelUI ui = OpenWheel();
        Spin(ui);
        Assert.Equal("15", ui.buySpinPrice.Get());
    }

    [Fact]
    public void WheelIsLockedBelowLevel15()
    {
        // Below level 15 no spin is granted, the button does nothing and the event stays ready.
        StartAtMap(14);
        Assert.Equal(0, ItemManager.Spins);
        Assert.False(GameHost.Tap("SpinWheelButton"));
        Assert.Null(Object.FindObjectOfType<SpinWheelUI>());
        Assert.True(WelrinorEventManager.Instance.IsReady(SpinWheelUI.MY_EVENT_KEY));
    }

    [Fact]
    public void SpinGivesThePrizeTheWheelStopsOnAndShowsTheCountdown()
    {
        StartAtMap(15);
        int snakes = BoostManager.Instance.GetBoostCount(BoostType.Snake);
        // Seed 2 arms the wheel with the snake prize.
        SpinWheelUI ui = OpenWheel(2);

        Assert.Equal(GiftManager.GiftType.SNAKE, Spin(ui));

        Assert.Equal(snakes + 1, BoostManager.Instance.GetBoostCount(BoostType.Snake));
        Assert.Equal("+1 Snake", GiftUI.Instance.giftText.Get());
        Assert.True(ui.TimerText.gameObject.activeInHierarchy);
        Assert.StartsWith("23:59:", ui.TimerText.Get());
        // After a free spin the countdown runs near 24 hours and the bought price starts at 15.
        Assert.Equal("15", ui.buySpinPrice.Get());
    }

    [Fact]
    public void GemsPrizeGivesALifeGemsAndABoost()
    {
        StartAtMap(15);
        // Two lives are spent so the prize's refill to the cap can be seen.
        ItemManager.Instance.SpendLife(2);
        int gems = ItemManager.Gems, boosts = Boosts;
        SpinWheelUI ui = OpenWheel(1);

        Assert.Equal(GiftManager.GiftType.GEMS, Spin(ui));

        Assert.Equal(ItemManager.CapOfLife, ItemManager.Lifes);
        // The gems added must be one of the configured spin-wheel gift amounts.
        Assert.Contains(ItemManager.Gems - gems, AppConfig.FirstGoldGift.GoldGiftSpinWheel);
        Assert.Equal(boosts + 1, Boosts);
        Assert.StartsWith("+2 Life  +", GiftUI.Instance.giftText.Get());
    }

    [Fact]
    public void BoughtSpinsCostRisingPricesUntilTheFreeSpinAndTooFewGemsOpenTheShop()
    {
        StartAtMap(15);
        SpinWheelUI ui = OpenWheel();
        Spin(ui);
        // Each bought spin costs the next step; the last two 60s show the price stays at 60 once
        // reached. Gems are added first so each purchase is affordable.
        foreach (int price in new[] { 15, 25, 40, 60, 60 })
        {
            Assert.Equal(price.ToString(), ui.buySpinPrice.Get());
            ItemManager.Instance.AddGems(price);
            int gems = ItemManager.Gems;
            Assert.True(GameHost.Tap("BuySpinButton"));
            Assert.Equal(gems - price, ItemManager.Gems);
            Assert.Equal(1, ItemManager.Spins);
            Spin(ui);
        }

        // A reload keeps the price at 60; only the free spin resets it.
        ReloadMap();
        ui = OpenWheel();
        Assert.Equal("60", ui.buySpinPrice.Get());
        // One gem short of the price: the tap spends nothing, grants no spin and opens the diamond
        // shop with the source SpinWheel.
        ItemManager.Instance.TrySpendGems(ItemManager.Gems - 59, "test");
        Assert.True(GameHost.Tap("BuySpinButton"));
        Assert.Equal(59, ItemManager.Gems);
        Assert.Equal(0, ItemManager.Spins);
        Assert.Equal("SpinWheel", ShopUI.Instance.ShopSource);
        Assert.True(PopupCanvas.Instance.diamondShop.gameObject.activeSelf);

        // The day's free spin, come while the wheel is open, brings the price back down.
        WelrinorEventManager.Instance.ResetRegisterEventHours(SpinWheelUI.MY_EVENT_KEY, 0);
        // Half a second lets the open wheel pick up the newly ready spin.
        Host.Run(0.5f);
        Assert.Equal(1, ItemManager.Spins);
        Spin(ui);
        Assert.Equal("15", ui.buySpinPrice.Get());
    }
}
