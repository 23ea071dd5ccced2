using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The tournament client: keeps the schedule, the player's season data and the leaderboards
    /// from the server's answers, joins the running tournament, ends a season when its time is up
    /// and keeps that season's result until its chests are collected. Requests go to
    /// TourneyResponseStub, which answers through its StubResponse event.
    /// </summary>
    public class MogasTourneyManager : WelrinorSingleton<MogasTourneyManager>
    {
        /// <summary>The WelrinorEventManager event that counts down to the end of the tournament.</summary>
        public const string TIMER_EVENT_TOURNEY = "TIMER_EVENT_TOURNEY";
        private const string PP_DATA = "MogasTourneyManager.LocalTourneyData";
        private const string PP_PREVIOUS = "MogasTourneyManager.PreviousLocalTourneyData";
        private const string PP_SCHEDULE = "MogasTourneyManager.Schedule";
        private const string PP_LAST_SEASON = "MogasTourneyManager.LastSeason";
        private const double REFRESH_SECONDS = 60;

        public static event Action<List<LeaderboardTuple>> LeagueLeaderboardRefresh = delegate { };
        public static event Action<List<LeaderboardTuple>> GlobalTourneyLeaderboardRefresh = delegate { };
        public static event Action<List<LeaderboardTuple>> CountryTourneyLeaderboardRefresh = delegate { };
        public static event Action<List<LeaderboardTuple>> PremiumLeaderboardRefresh = delegate { };

        // League prizes cover ranks 1-50 and global prizes 1-100; country and premium ranks are
        // shown without a prize.
        private static readonly PrizePattern[] LeaguePrizes = { new PrizePattern(1, 1, 100, 3), new PrizePattern(2, 2, 75, 3), new PrizePattern(3, 3, 50, 2), new PrizePattern(4, 10, 25, 2), new PrizePattern(11, 50, 10, 1) };
        private static readonly PrizePattern[] GlobalPrizes = { new PrizePattern(1, 1, 200, 5), new PrizePattern(2, 2, 150, 4), new PrizePattern(3, 3, 100, 3), new PrizePattern(4, 10, 50, 2), new PrizePattern(11, 100, 20, 1) };
        private static readonly PrizePattern[] RankOnly = { new PrizePattern(1, 100, 0, 0) };

        public TourneyData LocalTourneyData { get; private set; }
        public TourneyData PreviousLocalTourneyData { get; private set; }

        private List<ActiveTourneyInfo> schedule;
        private List<LeaderboardTuple> lastSeason;
        private readonly Dictionary<TourneyType, List<LeaderboardTuple>> boards = new Dictionary<TourneyType, List<LeaderboardTuple>>();
        private readonly Dictionary<TourneyType, Dictionary<string, int>> ranks = new Dictionary<TourneyType, Dictionary<string, int>>();
        private readonly Dictionary<TourneyType, Dictionary<string, int>> previousRanks = new Dictionary<TourneyType, Dictionary<string, int>>();
        private bool entered;
        private string joiningTourneyId;
        private string endingTourneyId;
        private DateTime nextRefresh = DateTime.MinValue;

        /// <summary>The tournament feature is on once the server has told of a tournament.</summary>
        public bool IsTourneyEnable
        {
            get { return schedule.Count > 0; }
        }

        /// <summary>The tournament running now, or null between tournaments.</summary>
        private ActiveTourneyInfo ActiveTourney
        {
            get
            {
                DateTime now = UnbiasedTime.Instance.UtcNow();
                return schedule.Find(t => t.StartDate <= now && now < t.EndDate);
            }
        }

        /// <summary>
        /// The screens need the server to know the player.
        /// </summary>
        public bool CanShowTourneyUI()
        {
            return IsTourneyEnable && LocalTourneyData.PlayerId != null;
        }

        protected override void Awake()
        {
            base.Awake();
            if (!IsMe())
            {
                return;
            }
            LocalTourneyData = WelrinorJsonConvert.DeserializeObscuredPrefs(PP_DATA, new TourneyData());
            PreviousLocalTourneyData = WelrinorJsonConvert.DeserializeObscuredPrefs<TourneyData>(PP_PREVIOUS);
            schedule = WelrinorJsonConvert.DeserializeObscuredPrefs(PP_SCHEDULE, new List<ActiveTourneyInfo>());
            lastSeason = WelrinorJsonConvert.DeserializeObscuredPrefs<List<LeaderboardTuple>>(PP_LAST_SEASON);
            TourneyResponseStub.StubResponse += OnResponse;
            RefreshTourney();
        }

        protected override void OnDestroy()
        {
            if (IsMe())
            {
                TourneyResponseStub.StubResponse -= OnResponse;
            }
            base.OnDestroy();
        }

        private void Update()
        {
            DateTime now = UnbiasedTime.Instance.UtcNow();
            string ongoing = LocalTourneyData.OnGoingTourneyId;
            if (ongoing != null)
            {
                ActiveTourneyInfo tourney = schedule.Find(t => t.TourneyId == ongoing);
                if (endingTourneyId == null && (tourney == null || now >= tourney.EndDate))
                {
                    EndSeason();
                }
            }
            else
            {
                JoinIfNeeded();
            }
        }

        #region Requests

        /// <summary>
        /// Asks for the schedule again (at most once a minute) and joins the running tournament.
        /// </summary>
        public void RefreshTourney()
        {
            DateTime now = UnbiasedTime.Instance.UtcNow();
            if (now < nextRefresh)
            {
                return;
            }
            nextRefresh = now.AddSeconds(REFRESH_SECONDS);
            joiningTourneyId = null;
            Send(new TourneyRequest { OpGetTourneyInfo = new TourneyRequest.InfoQuery() });
        }

        public void GetLeagueLeaderboard()
        {
            Send(new TourneyRequest { OpGetLeagueLb = new TourneyRequest.BoardQuery(CurrentTourneyId, LocalTourneyData.OnGoingTourneyLeagueId) });
        }

        /// <summary>The global board of the tournament.</summary>
        public void GetTourneyLeaderboard()
        {
            Send(new TourneyRequest { OpGetTourneyLb = new TourneyRequest.BoardQuery(CurrentTourneyId, null) });
        }

        public void GetCountryLeaderboard()
        {
            Send(new TourneyRequest { OpGetCountryLb = new TourneyRequest.BoardQuery(CurrentTourneyId, LocalTourneyData.PlayerCountry) });
        }

        public void GetPremiumLeaderboard()
        {
            Send(new TourneyRequest { OpGetPremiumLb = new TourneyRequest.BoardQuery(CurrentTourneyId, null) });
        }

        private string CurrentTourneyId
        {
            get
            {
                if (LocalTourneyData.OnGoingTourneyId != null)
                {
                    return LocalTourneyData.OnGoingTourneyId;
                }
                ActiveTourneyInfo active = ActiveTourney;
                return active != null ? active.TourneyId : null;
            }
        }

        /// <summary>The welcome popup's Enter: a new player takes part from then on.</summary>
        public void Enter()
        {
            entered = true;
            JoinIfNeeded();
        }

        /// <summary>
        /// Registers the player in the running tournament, once per tournament (RefreshTourney
        /// allows another try), and asks for the league it was placed in. A player joins once
        /// entered; after a season, the next one by itself.
        /// </summary>
        private void JoinIfNeeded()
        {
            ActiveTourneyInfo tourney = ActiveTourney;
            if (!entered && PreviousLocalTourneyData == null)
            {
                return;
            }
            if (LocalTourneyData.OnGoingTourneyId != null || tourney == null || joiningTourneyId == tourney.TourneyId)
            {
                return;
            }
            joiningTourneyId = tourney.TourneyId;
            SavedSignup signup = new SavedSignup { TourneyId = tourney.TourneyId, PlayerId = LocalTourneyData.PlayerId };
            Send(new TourneyRequest { OpSaveTourneySignup = signup, OpGetTourneySignup = signup });
        }

        /// <summary>Asks for the final boards of the ended tournament; FinishSeason runs on the answer.</summary>
        private void EndSeason()
        {
            endingTourneyId = LocalTourneyData.OnGoingTourneyId;
            Send(new TourneyRequest
            {
                OpGetLeagueLb = new TourneyRequest.BoardQuery(endingTourneyId, LocalTourneyData.OnGoingTourneyLeagueId),
                OpGetTourneyLb = new TourneyRequest.BoardQuery(endingTourneyId, null),
                OpGetCountryLb = new TourneyRequest.BoardQuery(endingTourneyId, LocalTourneyData.PlayerCountry),
                OpGetPremiumLb = new TourneyRequest.BoardQuery(endingTourneyId, null)
            });
        }

        private void Send(TourneyRequest request)
        {
            TourneyResponseStub.Instance.Request(request);
        }

        #endregion

        #region Answers

        private void OnResponse(TourneyResponse response)
        {
            if (response.activeTourneyInfo != null)
            {
                schedule = response.activeTourneyInfo;
                JoinIfNeeded();
            }
            if (response.mySignup != null)
            {
                ApplySignup(response.mySignup);
            }
            RefreshBoard(TourneyType.LEAGUE, response.lbLeague, LeagueLeaderboardRefresh);
            RefreshBoard(TourneyType.GLOBAL, response.lbTourney, GlobalTourneyLeaderboardRefresh);
            RefreshBoard(TourneyType.COUNTRY, response.lbCountry, CountryTourneyLeaderboardRefresh);
            RefreshBoard(TourneyType.PREMIUM, response.lbPremium, PremiumLeaderboardRefresh);
            if (endingTourneyId != null && response.lbLeague != null)
            {
                FinishSeason();
            }
            RegisterTimer();
            Save();
        }

        /// <summary>Only the first signup for the running tournament counts; later ones keep the league.</summary>
        private void ApplySignup(SavedSignup signup)
        {
            ActiveTourneyInfo active = ActiveTourney;
            if (active == null || signup.TourneyId != active.TourneyId || LocalTourneyData.OnGoingTourneyId == active.TourneyId)
            {
                return;
            }
            LocalTourneyData.OnGoingTourneyId = signup.TourneyId;
            LocalTourneyData.OnGoingTourneyLeagueId = signup.LeagueId;
            LocalTourneyData.PlayerId = signup.PlayerId;
        }

        /// <summary>Sorts the board by score, remembers the ranks and raises the board's event.</summary>
        private void RefreshBoard(TourneyType type, List<LeaderboardTuple> board, Action<List<LeaderboardTuple>> refreshed)
        {
            if (board == null)
            {
                return;
            }
            board = board.OrderByDescending(t => t.Score).ToList();
            boards[type] = board;
            Dictionary<string, int> current;
            if (ranks.TryGetValue(type, out current))
            {
                previousRanks[type] = current;
            }
            current = new Dictionary<string, int>();
            for (int i = 0; i < board.Count; i++)
            {
                if (board[i].PlayerId != null)
                {
                    current[board[i].PlayerId] = i + 1;
                }
            }
            ranks[type] = current;

            int myRank = RankOf(type);
            if (type == TourneyType.LEAGUE && myRank > 0)
            {
                LocalTourneyData.CurrenLeagueRank = myRank;
                LocalTourneyData.TotalStar = board[myRank - 1].Score;
                if (LocalTourneyData.BestLeagueRank == 0 || myRank < LocalTourneyData.BestLeagueRank)
                {
                    LocalTourneyData.BestLeagueRank = myRank;
                }
            }
            refreshed(board);
        }

        /// <summary>
        /// Hands the ended season's result to a new season: the player's identity and best rank
        /// carry over; name and avatar fall back to the previous season's until chosen again.
        /// </summary>
        private void FinishSeason()
        {
            TourneyData ended = LocalTourneyData;
            PlayerReward reward = new PlayerReward
            {
                League = Award(LeaguePrizes, RankOf(TourneyType.LEAGUE)),
                Global = Award(GlobalPrizes, RankOf(TourneyType.GLOBAL)),
                Country = Award(RankOnly, RankOf(TourneyType.COUNTRY)),
                Premium = Award(RankOnly, RankOf(TourneyType.PREMIUM))
            };
            lastSeason = boards[TourneyType.LEAGUE];
            schedule.RemoveAll(t => t.TourneyId == endingTourneyId);
            PreviousLocalTourneyData = ended;
            LocalTourneyData = new TourneyData
            {
                PlayerId = ended.PlayerId,
                PlayerCountry = ended.PlayerCountry,
                BestLeagueRank = ended.BestLeagueRank,
                PreviousTourneyPlayerReward = reward
            };
            endingTourneyId = null;
            boards.Clear();
            ranks.Clear();
            previousRanks.Clear();
        }

        private static PrizePattern Award(PrizePattern[] prizes, int rank)
        {
            PrizePattern prize = Array.Find(prizes, p => p.RankRange.Contains(rank));
            if (prize == null)
            {
                return null;
            }
            return new PrizePattern(prize.RankRange.From, prize.RankRange.To, prize.Coin, prize.PowerUp) { Rank = rank };
        }

        /// <summary>
        /// The timer counts down to the end of the player's tournament, else to the start of the
        /// next one.
        /// </summary>
        private void RegisterTimer()
        {
            DateTime now = UnbiasedTime.Instance.UtcNow();
            ActiveTourneyInfo tourney = schedule.Find(t => t.TourneyId == LocalTourneyData.OnGoingTourneyId) ?? ActiveTourney;
            DateTime target = now;
            if (tourney != null)
            {
                target = tourney.EndDate;
            }
            else if (schedule.Exists(t => t.StartDate > now))
            {
                target = schedule.Where(t => t.StartDate > now).Min(t => t.StartDate);
            }
            WelrinorEventManager.Instance.RegisterEvent(TIMER_EVENT_TOURNEY, target);
        }

        #endregion

        #region Queries

        /// <summary>The player's 1-based rank on the board, or 0 when not on it.</summary>
        private int RankOf(TourneyType type)
        {
            Dictionary<string, int> current;
            int rank;
            if (LocalTourneyData.PlayerId != null && ranks.TryGetValue(type, out current) && current.TryGetValue(LocalTourneyData.PlayerId, out rank))
            {
                return rank;
            }
            return 0;
        }

        /// <summary>How the player's rank on the board moved since the refresh before the last.</summary>
        public RankStatus GetPlayerRankStatus(string playerId, TourneyType type)
        {
            Dictionary<string, int> before, now;
            int oldRank, newRank;
            if (!previousRanks.TryGetValue(type, out before) || !before.TryGetValue(playerId, out oldRank)
                || !ranks.TryGetValue(type, out now) || !now.TryGetValue(playerId, out newRank))
            {
                return RankStatus.UNKNOWN;
            }
            if (newRank == oldRank)
            {
                return RankStatus.NO_CHANGE;
            }
            return newRank < oldRank ? RankStatus.UP : RankStatus.DOWN;
        }

        /// <summary>The final league board of the last season, or null before the first season ended.</summary>
        public List<LeaderboardTuple> GetLastSeasonLeaderboard()
        {
            return lastSeason;
        }

        /// <summary>The current league board as it would stand if the season ended now.</summary>
        public List<LeaderboardTuple> GetTestLastSeason()
        {
            List<LeaderboardTuple> board;
            return boards.TryGetValue(TourneyType.LEAGUE, out board) ? board : null;
        }

        #endregion

        protected override void Save()
        {
            ObscuredPrefs.SetString(PP_DATA, WelrinorJsonConvert.Serialize(LocalTourneyData));
            ObscuredPrefs.SetString(PP_SCHEDULE, WelrinorJsonConvert.Serialize(schedule));
            if (PreviousLocalTourneyData != null)
            {
                ObscuredPrefs.SetString(PP_PREVIOUS, WelrinorJsonConvert.Serialize(PreviousLocalTourneyData));
            }
            if (lastSeason != null)
            {
                ObscuredPrefs.SetString(PP_LAST_SEASON, WelrinorJsonConvert.Serialize(lastSeason));
            }
        }
    }
}
