/*
 * Tests of lives: the life shop opened from the map, a refill bought with gems, the diamond shop
 * when gems are short, the full-lives view, and lives regained from a saved wait start. SaveLives
 * writes the saved count and the wait start before the game reads them. StartOnMap goes to the map
 * and waits for the buy-life button. Shown, Text and Countdown read the visible parts of the shop.
 */
using System;
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LivesTests : World
{
    /// <summary>Lives as the game saves them: the count and when the wait for the next life began.</summary>
    private static void SaveLives(int lives, TimeSpan waitingFor)
    {
        ObscuredPrefs.SetInt("ItemManager.lifes", lives);
        // Saved as UTC ticks for now minus the wait. A positive span puts the start in the past; a
        // negative one puts it in the future.
        ObscuredPrefs.SetLong("ItemManager.lifeTime", (DateTime.UtcNow - waitingFor).Ticks);
    }

    private void StartOnMap()
    {
        StartGame();
        Assert.True(GameHost.Tap("PlayButton"));
        // Fails the test if the buy-life button does not appear within 10 s of simulated time.
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BuyLifeButton>() != null, 10f));
    }

    /// <summary>An object of the life shop (or the shop itself) that is shown.</summary>
    private static GameObject Shown(string name)
    {
        // Matches only the LifeShop object itself or objects under a BuyLifeUI, so same-named
        // objects elsewhere are ignored. Returns null when nothing matches.
        return Host.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy
            && (go.name == "LifeShop" || go.GetComponentInParent<BuyLifeUI>() != null));
    }

    private static string Text(string name)
    {
        return Shown(name).GetComponent<Text>().text;
    }

    private static TimeSpan Countdown()
    {
        // Parses the timer as minutes:seconds; any other text throws FormatException.
        return TimeSpan.ParseExact(Text("Timer"), @"mm\:ss", CultureInfo.InvariantCulture);
    }

    [Fact]
    public void RefillForGemsFillsUpToTheCapAndCloses()
    {
        // The cost of 60 checked below is expected with this factor in effect.
        AppConfig.ConfigAdjustFactor = 1.5f;
        StartOnMap();
        ItemManager.Instance.SpendLife(2);

        Assert.True(GameHost.Tap("BuyLifeButton"));
        Assert.Equal("3/5", Text("LifeCount"));
        Assert.Equal("60", Text("Cost"));
        // After a life is spent, the wait for the next one starts between 29 and 30 minutes.
        Assert.InRange(Countdown(), TimeSpan.FromMinutes(29), TimeSpan.FromMinutes(30));

        Assert.True(GameHost.Tap("RefillButton"));
        Assert.Equal(ItemManager.CapOfLife, ItemManager.Lifes);
        Assert.Equal(ItemManager.START_GEMS - 60, ItemManager.Gems);
        Host.Run(1f);
        Assert.Null(Shown("LifeShop"));
    }

    [Fact]
    public void TooFewGemsOpenTheDiamondShopAndKeepLivesAndGems()
    {
        StartOnMap();
        ItemManager.Instance.SpendLife(ItemManager.CapOfLife);
        // Leaves 10 gems and no lives, so the refill cannot be paid.
        ItemManager.Instance.TrySpendGems(ItemManager.START_GEMS - 10, ReasonLabel.Unknown);

        Assert.True(GameHost.Tap("BuyLifeButton"));
        Assert.Equal(TextStrings.Get(Google2u.Localization.rowIds.ID_OUT_OF_LIVES), Text("Description"));
        Assert.True(GameHost.Tap("RefillButton"));

        Assert.Equal(0, ItemManager.Lifes);
        Assert.Equal(10, ItemManager.Gems);
        Assert.Equal("Life", ShopUI.Instance.ShopSource);
        Assert.True(ShopUI.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void FullLivesShowTheFullStateWithoutARefill()
    {
        StartOnMap();
        Assert.True(GameHost.Tap("BuyLifeButton"));

        Assert.Equal(TextStrings.Get(Google2u.Localization.rowIds.ID_FULL_LIFE_NEW), Text("Title"));
        Assert.NotNull(Shown("FullLifeText"));
        Assert.Null(Shown("RefillButton"));
        Assert.Null(Shown("Timer"));
    }

    [Fact]
    public void LivesThatCameBackWhileClosedAreCountedAtStartAndTheCountdownFollows()
    {
        // One life left, its wait began 59 minutes ago: one life came back, the next is a minute away.
        SaveLives(1, TimeSpan.FromMinutes(59));
        StartOnMap();
        Assert.Equal(2, ItemManager.Lifes);

        Assert.True(GameHost.Tap("BuyLifeButton"));
        TimeSpan left = Countdown();
        // The range allows for the time that passes between saving and reading, instead of an
        // exact minute.
        Assert.InRange(left, TimeSpan.FromSeconds(45), TimeSpan.FromMinutes(1));

        // One second past the countdown, a third life has come back, and the next wait starts
        // again near 30 minutes.
        Host.Run((float)left.TotalSeconds + 1f);
        Assert.Equal(3, ItemManager.Lifes);
        Assert.Equal("3/5", Text("LifeCount"));
        Assert.InRange(Countdown(), TimeSpan.FromMinutes(29), TimeSpan.FromMinutes(30));
    }

    [Fact]
    public void RegenerationStopsAtTheCapAndAClockSetBackRestartsTheWait()
    {
        // Ten hours of waiting would give more than the cap, but the lives stop at CapOfLife.
        SaveLives(3, TimeSpan.FromHours(10));
        ItemManager.Instance.Initialize();
        Assert.Equal(ItemManager.CapOfLife, ItemManager.Lifes);

        // A wait start two hours in the future, as if the clock were set back. No life is added,
        // and the time to full is expected to be one full regeneration period.
        SaveLives(3, TimeSpan.FromHours(-2));
        ItemManager.Instance.Initialize();
        Assert.Equal(3, ItemManager.Lifes);
        Assert.Equal(TimeSpan.FromMinutes(ItemManager.LIFE_REGEN_MINUTES), ItemManager.Instance.GetTimeToFullLife());
    }
}
