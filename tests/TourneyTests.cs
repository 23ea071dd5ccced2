/*
 * Drives the tournament screens end to end through the game host: each test taps buttons by name,
 * advances simulated time with Host.Run, and checks popup visibility, leaderboard rows and the
 * saved tourney data. Server replies are injected through the stub's private delegate, so a test
 * can reshape the league board at will. The reward tests compare gem totals before and after each
 * tap, so each chest is shown to pay exactly once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Welrinor;
using Welrinor.Mogas.API;
using Xunit;

public class TourneyTests : World
{
    private readonly TourneyPopup popup;
    private readonly TourneyRewardPopupView rewards;

    /// <summary>
    /// Each test begins at the menu after Play and one second of running; popup and rewards belong
    /// to this game start, so a test that quits and restarts must look them up again.
    /// </summary>
    public TourneyTests()
    {
        StartGame();
        Assert.True(GameHost.Tap("PlayButton"));
        Host.Run(1f);
        popup = UnityEngine.Object.FindObjectOfType<TourneyPopup>();
        rewards = UnityEngine.Object.FindObjectOfType<TourneyRewardPopupView>();
    }

    /// <summary>
    /// Visibility is the CanvasGroup alpha being exactly 1, so a popup that is still fading counts
    /// as hidden.
    /// </summary>
    private static bool Shown(Component popup)
    {
        return popup.GetComponent<CanvasGroup>().alpha == 1;
    }

    /// <summary>
    /// Rows come back in hierarchy order, so index 11 is the twelfth row on the board.
    /// </summary>
    private List<TourneyItemView> Rows(GameObject board)
    {
        return board.GetComponentsInChildren<TourneyItemView>().Where(r => r.gameObject.activeSelf).ToList();
    }

    /// <summary>The tournament server answers, as TourneyResponseStub does.</summary>
    private static void Answer(TourneyResponse response)
    {
        // The field is static, so GetValue takes null; invoking the stored delegate delivers the
        // response as if the server had sent it.
        var answer = (Action<TourneyResponse>)typeof(TourneyResponseStub).GetField("StubResponse", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        answer(response);
    }

    private static LeaderboardTuple Tuple(string id, int score)
    {
        // The assertions treat the "$$" entry as the local player's row: lowest of three scores
        // gives rank 3, and highest gives rank 1.
        return new LeaderboardTuple { PlayerId = id, Score = score, Country = "in", PlayerData = new PlayerData(1, id) };
    }

    /// <summary>A new player's first tap: the welcome popup, its Enter and the name popup's OK.</summary>
    private static void Enter()
    {
        Assert.True(GameHost.Tap("TourneyButton"));
        Assert.True(GameHost.Tap("EnterButton"));
        Assert.True(GameHost.Tap("ConfirmNameButton"));
    }

    [Fact]
    public void TheWelcomeComesFirstForANewPlayerOnly()
    {
        var welcome = UnityEngine.Object.FindObjectOfType<TourneyWelcomPopupView>();
        var names = UnityEngine.Object.FindObjectOfType<NameChangeView>();
        Host.Run(10f);
        Assert.True(GameHost.Tap("TourneyButton"));
        Assert.True(Shown(welcome));
        Assert.False(Shown(popup));
        // No tourney is joined until Enter is tapped, which assigns "T1".
        Assert.Null(MogasTourneyManager.Instance.LocalTourneyData.OnGoingTourneyId);

        Assert.True(GameHost.Tap("EnterButton"));

        Assert.True(Shown(names));
        Assert.False(Shown(welcome));
        Assert.Equal("TestPlayer42", names.NameText.Get());
        Assert.Equal("T1", MogasTourneyManager.Instance.LocalTourneyData.OnGoingTourneyId);
        Assert.True(GameHost.Tap("ConfirmNameButton"));
        Host.Quit();

        // Restarting in the same save folder keeps the joined tourney, so the tap skips the
        // welcome; fresh lookups are needed because the old objects belong to the game that quit.
        StartGame();
        Assert.True(GameHost.Tap("PlayButton"));
        Host.Run(1f);
        Assert.True(GameHost.Tap("TourneyButton"));
        Assert.False(Shown(UnityEngine.Object.FindObjectOfType<TourneyWelcomPopupView>()));
        Assert.True(Shown(UnityEngine.Object.FindObjectOfType<TourneyPopup>()));
    }

    [Fact]
    public void EnterOpensTheLeagueBoardSortedWithThePlayersRowPinned()
    {
        Enter();

        TourneyData data = MogasTourneyManager.Instance.LocalTourneyData;
        Assert.Equal("T1", data.OnGoingTourneyId);
        Assert.Contains(data.OnGoingTourneyLeagueId, new[] { "1", "2" });
        Assert.True(Shown(popup));
        Assert.Equal("League", popup.TourneyHeader.Get());
        List<TourneyItemView> rows = Rows(popup.LeagueParent);
        Assert.Equal(16, rows.Count);
        // The player's 44 sorts between 50 and 40, at index 11, which is why the name and the
        // pinned rank are "12".
        Assert.Equal(new[] { 150, 140, 130, 120, 110, 100, 90, 80, 70, 60, 50, 44, 40, 30, 20, 10 }, rows.Select(r => r.ScoreVal));
        Assert.Equal("TestPlayer42", rows[11].Name.Get());
        Assert.True(popup.ClampedItem.gameObject.activeSelf);
        Assert.Equal(new[] { "TestPlayer42", "12", "44" }, new[] { popup.ClampedItem.Name.Get(), popup.ClampedItem.Rank.Get(), popup.ClampedItem.Star.Get() });
        Assert.Equal("12", popup.CurrentRank.Get());
        Assert.Equal(16, Rows(popup.GlobalParent).Count);

        // Global hides the pinned row, and with no past season, Last Season shows the no-data
        // popup.
        Assert.True(GameHost.Tap("GlobalButton"));
        Assert.Equal("Global", popup.TourneyHeader.Get());
        Assert.False(popup.ClampedItem.gameObject.activeSelf);
        Assert.Equal(popup.TourneyUITransitions.SquarePressed, popup.TourneyUITransitions.GlobalButton.sprite);
        Assert.True(GameHost.Tap("LastSeasonButton"));
        Assert.True(popup.NoLastSeasonDataPopup.activeSelf);
    }

    [Fact]
    public void PinnedRowFollowsThePlayersRankAndItsMove()
    {
        Enter();
        Answer(new TourneyResponse { lbLeague = new List<LeaderboardTuple> { Tuple("$$", 10), Tuple("a", 20), Tuple("b", 30) } });
        Assert.Equal("3", popup.ClampedItem.Rank.Get());

        // The player moves from 10 to 40: the order b, a, $$ becomes $$, b, a, so the pinned row
        // shows RankUp and "a", dropping from 2 to 3, shows RankDown.
        Answer(new TourneyResponse { lbLeague = new List<LeaderboardTuple> { Tuple("a", 20), Tuple("b", 30), Tuple("$$", 40) } });

        Assert.Equal(3, Rows(popup.LeagueParent).Count);
        Assert.Equal(1, MogasTourneyManager.Instance.LocalTourneyData.CurrenLeagueRank);
        Assert.Equal("40", popup.ClampedItem.Star.Get());
        Assert.Equal(popup.RankUp, popup.ClampedItem.RankStatus.sprite);
        Assert.Equal(popup.RankDown, Rows(popup.LeagueParent)[2].RankStatus.sprite);
    }

    [Fact]
    public void TimerEndsTheTourneyAndItsRewardIsGivenOnce()
    {
        int ended = 0;
        // The event is static; World puts statics back before each test, so this handler does not
        // carry into other tests.
        TourneyTimer.TourneyEnded += () => ended++;
        Enter();
        Assert.True(GameHost.Tap("CloseButton"));
        // The end falls between 100 and 125 seconds after entering: not ended at 100, ended by
        // 125.
        Host.Run(100f);
        Assert.Equal(0, ended);
        Assert.False(Shown(rewards));

        Host.Run(25f);

        Assert.True(ended > 0);
        Assert.True(Shown(rewards));
        PlayerReward reward = MogasTourneyManager.Instance.LocalTourneyData.PreviousTourneyPlayerReward;
        Assert.Equal(new[] { 12, 12 }, new[] { reward.League.Rank, reward.Global.Rank });
        Assert.Equal("12", rewards.LeagueRank.Get());
        Assert.Null(MogasTourneyManager.Instance.LocalTourneyData.OnGoingTourneyId);
        Assert.Equal(16, MogasTourneyManager.Instance.GetLastSeasonLeaderboard().Count);

        int gems = ItemManager.Gems;
        Assert.True(GameHost.Tap("CloseRewardButton"));
        // Closing pays 30 gems once; reopening and tapping Collect adds nothing.
        Assert.Equal(gems + 30, ItemManager.Gems);
        Assert.True(GameHost.Tap("TourneyButton"));
        Assert.True(GameHost.Tap("CollectRewardButton"));
        Assert.False(Shown(rewards));
        Assert.Equal(gems + 30, ItemManager.Gems);
    }

    private void ShowReward()
    {
        var reward = new PlayerReward { League = new PrizePattern(11, 50, 10, 1), Global = new PrizePattern(11, 100, 20, 1) };
        // The popup is shown with this reward directly, and one second lets it appear.
        rewards.TestTourneyReward(reward);
        Host.Run(1f);
    }

    [Fact]
    public void ChestsGiveTheirGemsOnceWhetherOpenedOrLeftToTheClose()
    {
        // Trace: the league chest pays 10, and Close adds the unopened global 20 for a total of
        // 30. A fresh reward lets the league chest pay again, reaching 40. Open All, then Close,
        // adds 30 once more, reaching 70.
        int gems = ItemManager.Gems;
        ShowReward();
        Assert.True(GameHost.Tap("LeagueChest"));
        Host.Run(5f);
        Assert.Equal(gems + 10, ItemManager.Gems);
        Assert.True(GameHost.Tap("CloseRewardButton"));
        Assert.Equal(gems + 30, ItemManager.Gems);
        Assert.True(MogasTourneyManager.Instance.LocalTourneyData.IsPreviousRewardCollected);

        ShowReward();
        Assert.True(GameHost.Tap("LeagueChest"));
        Host.Run(5f);
        Assert.Equal(gems + 40, ItemManager.Gems);

        ShowReward();
        Assert.True(GameHost.Tap("OpenAllButton"));
        Host.Run(5f);
        Assert.True(GameHost.Tap("CloseRewardButton"));
        Assert.Equal(gems + 70, ItemManager.Gems);
    }
}
