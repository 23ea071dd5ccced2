/*
 * Builds a canned tourney response locally and delivers it through the static StubResponse event.
 * Request first writes a fixed player identity into the tourney manager's shared LocalTourneyData.
 * It then fills only the response parts whose request operation is non-null, and raises
 * StubResponse once with the result. Each requested leaderboard is a fresh list from
 * GenerateLeaderboard.
 */
using System;
using System.Collections.Generic;
using Welrinor;
using Welrinor.Mogas.API;
using UnityEngine;

public class TourneyResponseStub : WelrinorSingleton<TourneyResponseStub> {
    /// <summary>
    /// Starts with an empty delegate, so the call at the end of Request does not throw when nothing
    /// is subscribed.
    /// </summary>
    public static event Action<TourneyResponse> StubResponse = delegate { };

    internal void Request(TourneyRequest tourneyRequest) {

        // These values match the "$$" id and "TestPlayer42" name used in the leaderboards and
        // signup below, so the local player can be found in them.
        WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.PlayerName = "TestPlayer42";
        WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.PlayerProfileId = 7;
        WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.PlayerId = "$$";
        WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.PlayerCountry = "in";


        TourneyResponse tourneyResponse = new TourneyResponse();

        if(tourneyRequest.OpGetLeagueLb != null) {
            tourneyResponse.lbLeague = GenerateLeaderboard();
        }

        if(tourneyRequest.OpGetCountryLb != null) {
            tourneyResponse.lbCountry = GenerateLeaderboard();
        }

        if(tourneyRequest.OpGetTourneyLb != null) {
            tourneyResponse.lbTourney = GenerateLeaderboard();
        }

        if(tourneyRequest.OpGetPremiumLb != null) {
            tourneyResponse.lbPremium = GenerateLeaderboard();
        }


        if(tourneyRequest.OpGetTourneyInfo != null) {
            tourneyResponse.activeTourneyInfo = new List<ActiveTourneyInfo>();
            ActiveTourneyInfo tourneyInfo = new ActiveTourneyInfo();
            // Example: T1 runs from 24 hours before now to 2 minutes after now. T2 starts 1 minute
            // after T1 ends and ends 7 days after T1's start, which is about 6 days from now.
            tourneyInfo.StartDate = UnbiasedTime.Instance.UtcNow().AddHours(-24);
            tourneyInfo.EndDate = UnbiasedTime.Instance.UtcNow().AddMinutes(2);
            tourneyInfo.TourneyId = "T1";
            tourneyResponse.activeTourneyInfo.Add(tourneyInfo);

            ActiveTourneyInfo tourneyInfo2 = new ActiveTourneyInfo();
            tourneyInfo2.StartDate = tourneyInfo.EndDate.AddMinutes(1);
            tourneyInfo2.EndDate = tourneyInfo.StartDate.AddDays(7);
            tourneyInfo2.TourneyId = "T2";
            tourneyResponse.activeTourneyInfo.Add(tourneyInfo2);
        }


        // Save operations put nothing into the response.
        if(tourneyRequest.OpSaveTourneyScore != null) {
            //do Nothing
        }

        if(tourneyRequest.OpSaveTourneySignup != null) {
            //do Nothing
        }

        if(tourneyRequest.OpGetTourneySignup != null) {
            tourneyResponse.mySignup = new SavedSignup();
            // The league id is the value of WelrinorRandom.pickRandom(1,2) turned into a string.
            tourneyResponse.mySignup.LeagueId = WelrinorRandom.pickRandom(1,2).ToString();
            tourneyResponse.mySignup.PlayerId = "$$";
            tourneyResponse.mySignup.TourneyId = "T1";
        }

        StubResponse(tourneyResponse);
    }

    /// <summary>
    /// Returns 16 entries: the local player first with score 44, then ids "15" down to "1" scoring
    /// i*10 (150 down to 10). The local player stays at index 0 even though others score higher.
    /// </summary>
    private List<LeaderboardTuple> GenerateLeaderboard() {
        List<LeaderboardTuple> lb = new List<LeaderboardTuple>();
        LeaderboardTuple player = new LeaderboardTuple();
        player.Country = "in";
        player.PlayerId = "$$";
        player.PlayerData = new PlayerData(4,"TestPlayer42");
        player.Score = 44;
        player.TourneyId = "T1";
        lb.Add(player);
        for(int i =15; i > 0;i--) {
            LeaderboardTuple playerLb = new LeaderboardTuple();
            playerLb.Country = "in";
            playerLb.PlayerId = i.ToString();
            playerLb.PlayerData = new PlayerData(1,RandomNameUtil.GetRandomName());
            playerLb.Score = i * 10;
            playerLb.TourneyId = "T1";
            lb.Add(playerLb);
        }

        return lb;
    }
}
