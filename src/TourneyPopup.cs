/*
 * Drives a tourney popup that shows the player's profile and five leaderboard panels: league,
 * global, country, premium and last season. Start runs only when the tourney is enabled. It
 * creates the row lists and calls SetProfile, which fills the avatar, name and rank texts and asks
 * MogasTourneyManager for four leaderboards. Results come back through the manager's static
 * refresh events, which OnEnable subscribes to. Each handler passes its list to UpdateLeaderboard,
 * which reuses or clones row views and, for the league, copies the local player's row into a
 * pinned row. Tab buttons hide that pinned row, set the header and move the UI to the chosen tab.
 */
using Welrinor;
using Welrinor.Mogas.API;
using Google2u;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TourneyPopup : EverActivePopup
{

    #region Enum
    private enum CurrentPanel
    {
        Profile,
        League,
        Global,
        Country,
        Premium,
        LastSeason
    }

    /// <summary>
    /// Raised with true by SetRankStatus whenever a row's status is neither NO_CHANGE nor UNKNOWN.
    /// The empty delegate initializer lets it be invoked without a null check.
    /// </summary>
    public static event Action<bool> RankStatusChanged = delegate { };
    #endregion

    #region Inpsector

    /// <summary>
    /// Receives CanClamp = true on each league refresh that has a league id, and Rank = the local
    /// player's current league rank on each league-type update.
    /// </summary>
    public ScrollRectClamp LeagueLBClampRect;

    public WelrinorText TourneyHeader;
    public WelrinorText CurrentRank;
    public WelrinorText TotalStars;
    public WelrinorText BestRank;

    /// <summary>
    /// Pinned row that mirrors the local player's league row. ResetDefaults hides it on every tab
    /// switch, and only the league tab shows it again, and only when the player is in a league.
    /// </summary>
    public TourneyItemView ClampedItem;
    /// <summary>
    /// Row templates: when a list needs more rows than it has built, UpdateLeaderboard clones the
    /// matching template into the template's own parent.
    /// </summary>
    public TourneyItemView LeagueItemReference;
    public TourneyItemView GlobalItemReference;
    public TourneyItemView CountryItemReference;
    public TourneyItemView PremiumItemReference;
    public TourneyItemView LastSeasonItemReference;

    public GameObject RegisterForTourneyPopup;
    public GameObject NoLastSeasonDataPopup;
    public GameObject TourneyInfoUI;
    public ProfileChangeView PlayerAvtaarPopup;
    public NameChangeView PlayerNameChangePopup;

    /// <summary>
    /// Medal and chest-base sprites go to list positions 0, 1 and 2. Every other position gets
    /// NormalChestBase and a numeric rank.
    /// </summary>
    public Sprite GoldMedal;
    public Sprite SilverMedal;
    public Sprite BronzeMedal;

    public Sprite RankUp;
    public Sprite RankDown;
    public Sprite RankSame;

    public Sprite GoldChestBase;
    public Sprite SilverChestBase;
    public Sprite BronzeChestBase;
    public Sprite NormalChestBase;

    public WelrinorText PlayerName;
    public Image PlayerAvtaarImage;
    public Image PlayerProfileAvtaarImage;
    public Image PlayerProfileBGImage;
    public Image HueBG;
    public GameObject OfflinePopup;

    public GameObject LeagueParent;
    public GameObject GlobalParent;
    public GameObject CountryParent;
    public GameObject PremiumParent;
    public GameObject LastSeasonParent;

    #endregion

    #region private

    /// <summary>
    /// Rows built so far for each panel, kept across refreshes so views are reused rather than
    /// recreated. Start creates these lists only when the tourney is enabled.
    /// </summary>
    private List<TourneyItemView> LeagueLeaderboardView;
    private List<TourneyItemView> GlobalLeaderboardView;
    private List<TourneyItemView> CountryLeaderboardView;
    private List<TourneyItemView> PremiumLeaderboardView;
    private List<TourneyItemView> LastSeasonLeaderboardView;

    #endregion
    #region Componenets
    public TourneyUITransitions TourneyUITransitions;
    public TweenMe BottomBarTween;
    #endregion
    #region MonoBehaviour

    /// <summary>
    /// In Unity, OnEnable runs before Start on first activation, so the refresh handlers are
    /// already subscribed when SetProfile sends its first requests.
    /// </summary>
    void Start()
    {
        if (MogasTourneyManager.Instance.IsTourneyEnable)
        {
            LeagueLeaderboardView = new List<TourneyItemView>();
            GlobalLeaderboardView = new List<TourneyItemView>();
            CountryLeaderboardView = new List<TourneyItemView>();
            PremiumLeaderboardView = new List<TourneyItemView>();
            LastSeasonLeaderboardView = new List<TourneyItemView>();
            SetProfile();
        }

    }


    /// <summary>
    /// The avatar comes from the first source that has one: current data if its profile id was
    /// updated, else previous-season data, else the first avatar in the list. The name follows a
    /// similar order: current name, previous name, then a random name.
    /// </summary>
    void SetProfile()
    {
        if (MogasTourneyManager.Instance.LocalTourneyData.IsProfileIdUpdated)
        {
            var profile = PlayerAvtaarPopup.GetAvtarFromId(MogasTourneyManager.Instance.LocalTourneyData.PlayerProfileId);
            PlayerAvtaarImage.sprite = profile.Sprite;
            PlayerProfileAvtaarImage.sprite = profile.Sprite;
            // Alpha is forced to 1 so the avatar hue always shows opaque, whatever alpha the
            // stored colour has.
            HueBG.color = new Color(profile.Color.r, profile.Color.g, profile.Color.b, 1);
            PlayerProfileBGImage.color = new Color(profile.Color.r, profile.Color.g, profile.Color.b, 1);
            PlayerAvtaarPopup.SetSelectionID(profile.Id);
        }
        else if (MogasTourneyManager.Instance.PreviousLocalTourneyData != null)
        {
            var profile = PlayerAvtaarPopup.GetAvtarFromId(MogasTourneyManager.Instance.PreviousLocalTourneyData.PlayerProfileId);
            PlayerAvtaarImage.sprite = profile.Sprite;
            PlayerProfileAvtaarImage.sprite = profile.Sprite;
            HueBG.color = new Color(profile.Color.r, profile.Color.g, profile.Color.b, 1);
            PlayerProfileBGImage.color = new Color(profile.Color.r, profile.Color.g, profile.Color.b, 1);
            PlayerAvtaarPopup.SetSelectionID(profile.Id);
        }
        else
        {
            // In this fallback only the sprites change; HueBG, the profile background colour and
            // the avatar selection keep whatever they held before.
            PlayerAvtaarImage.sprite = PlayerAvtaarPopup.PlayerProfileAvtaars[0].Sprite;
            PlayerProfileAvtaarImage.sprite = PlayerAvtaarImage.sprite;
        }


        if (MogasTourneyManager.Instance.LocalTourneyData.PlayerName != null)
        {
            PlayerName.Set(MogasTourneyManager.Instance.LocalTourneyData.PlayerName);
        }
        else if (MogasTourneyManager.Instance.PreviousLocalTourneyData != null && MogasTourneyManager.Instance.PreviousLocalTourneyData.PlayerName != null)
        {
            PlayerName.Set(MogasTourneyManager.Instance.PreviousLocalTourneyData.PlayerName);
        }
        else
        {
            PlayerName.Set(RandomNameUtil.GetRandomName());
        }

        // Writing the shown name back means a random name is stored in LocalTourneyData, so the
        // next SetProfile call reuses it instead of drawing another. Rows for the local player
        // also read this stored name.
        MogasTourneyManager.Instance.LocalTourneyData.PlayerName = PlayerName.Get();
        if (MogasTourneyManager.Instance.LocalTourneyData != null)
        {
            // Rank and star counts are shown as plain integer text.
            CurrentRank.Set(MogasTourneyManager.Instance.LocalTourneyData.CurrenLeagueRank.ToString());
            BestRank.Set(MogasTourneyManager.Instance.LocalTourneyData.BestLeagueRank.ToString());
            TotalStars.Set(MogasTourneyManager.Instance.LocalTourneyData.TotalStar.ToString());
        }
        PlayerAvtaarPopup.Initialize();
        // These requests only start the fetches. Rows are built later, when the matching refresh
        // event reaches a handler subscribed in OnEnable.
        GetLeagueLeaderboard();
        GetGlobalLeaderboard();
        GetCountryLeaderboard();
        GetPremiumLeaderboard();
    }

    void OnEnable()
    {
        // Nothing is subscribed when the manager says the tourney UI can't be shown, so no
        // leaderboard data reaches this popup in that state.
        if (!MogasTourneyManager.Instance.CanShowTourneyUI())
            return;
        // Removing before adding keeps exactly one subscription per handler when the object is
        // enabled repeatedly. Removing a handler that isn't subscribed does nothing.
        MogasTourneyManager.CountryTourneyLeaderboardRefresh -= OnCountryLeaderboardRefresh;
        MogasTourneyManager.CountryTourneyLeaderboardRefresh += OnCountryLeaderboardRefresh;
        MogasTourneyManager.GlobalTourneyLeaderboardRefresh -= OnGlobalLeaderboardRefresh;
        MogasTourneyManager.GlobalTourneyLeaderboardRefresh += OnGlobalLeaderboardRefresh;
        MogasTourneyManager.LeagueLeaderboardRefresh -= OnLeagueLeaderboardRefresh;
        MogasTourneyManager.LeagueLeaderboardRefresh += OnLeagueLeaderboardRefresh;
        MogasTourneyManager.PremiumLeaderboardRefresh -= OnPremiumLeaderboardRefresh;
        MogasTourneyManager.PremiumLeaderboardRefresh += OnPremiumLeaderboardRefresh;
    }

    void OnDisable()
    {
        // Returns before touching Instance when no manager instance exists, logging a warning
        // instead.
        if (!MogasTourneyManager.HasInstance)
        {
            Debug.LogWarning("ToureyManager Has no Instance");
            return;
        }

        if (!MogasTourneyManager.Instance.CanShowTourneyUI())
        {
            return;
        }
        MogasTourneyManager.CountryTourneyLeaderboardRefresh -= OnCountryLeaderboardRefresh;
        MogasTourneyManager.GlobalTourneyLeaderboardRefresh -= OnGlobalLeaderboardRefresh;
        MogasTourneyManager.LeagueLeaderboardRefresh -= OnLeagueLeaderboardRefresh;
        MogasTourneyManager.PremiumLeaderboardRefresh -= OnPremiumLeaderboardRefresh;
    }

    /// <summary>
    /// League data is rendered only while the player has an ongoing league id. Otherwise the
    /// registration prompt is shown and the list is ignored.
    /// </summary>
    private void OnLeagueLeaderboardRefresh(List<LeaderboardTuple> lt)
    {
        if (MogasTourneyManager.Instance.LocalTourneyData.OnGoingTourneyLeagueId != null)
        {
            UpdateLeaderboard(lt, LeagueLeaderboardView, LeagueItemReference, TourneyType.LEAGUE);
            LeagueLBClampRect.CanClamp = true;
            HideRegisterForTourneyPopup();
        }
        else
        {
            ShowRegisterForTourneyPopup();
        }
    }

    /// <summary>
    /// Last-season data is read directly from the manager on each click rather than arriving by
    /// event. Null means no data and shows NoLastSeasonDataPopup. Passing LEAGUE also makes
    /// UpdateLeaderboard refresh the pinned row from the current league list.
    /// </summary>
    private void OnLastSeasonLeaderboardRefresh()
    {
        List<LeaderboardTuple> lt = MogasTourneyManager.Instance.GetLastSeasonLeaderboard();
        if (lt != null)
        {
            NoLastSeasonDataPopup.SetActive(false);
            UpdateLeaderboard(lt, LastSeasonLeaderboardView, LastSeasonItemReference, TourneyType.LEAGUE);
        }
        else
        {
            NoLastSeasonDataPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as the last-season refresh, but it fills the last-season panel from the manager's
    /// GetTestLastSeason list.
    /// </summary>
    public void GetTestLastSeason()
    {
        List<LeaderboardTuple> lt = MogasTourneyManager.Instance.GetTestLastSeason();
        if (lt != null)
        {
            NoLastSeasonDataPopup.SetActive(false);
            UpdateLeaderboard(lt, LastSeasonLeaderboardView, LastSeasonItemReference, TourneyType.LEAGUE);
        }
        else
        {
            NoLastSeasonDataPopup.SetActive(true);
        }
    }


    private void OnGlobalLeaderboardRefresh(List<LeaderboardTuple> lt)
    {
        UpdateLeaderboard(lt, GlobalLeaderboardView, GlobalItemReference, TourneyType.GLOBAL);
    }

    private void OnCountryLeaderboardRefresh(List<LeaderboardTuple> lt)
    {
        UpdateLeaderboard(lt, CountryLeaderboardView, CountryItemReference, TourneyType.COUNTRY);
    }

    private void OnPremiumLeaderboardRefresh(List<LeaderboardTuple> lt)
    {
        UpdateLeaderboard(lt, PremiumLeaderboardView, PremiumItemReference, TourneyType.PREMIUM);
    }

    /// <summary>
    /// Rows are matched to tuples by index: existing rows are refilled, missing ones are cloned
    /// from the reference, and leftover rows are hidden. For example, with 3 rows and 5 tuples,
    /// rows 0 to 2 are refilled and 2 clones are added; a later call with 2 tuples refills rows 0
    /// and 1 and hides rows 2 to 4. A null list leaves i at 0, so every row is hidden.
    /// </summary>
    public void UpdateLeaderboard(List<LeaderboardTuple> leaderboardTuples, List<TourneyItemView> leaderboardView, TourneyItemView cloneReferene, TourneyType tourneyType)
    {
        int i;
        for (i = 0; leaderboardTuples != null && i < leaderboardTuples.Count; i++)
        {
            if (i < leaderboardView.Count)
            {
                SetLeaderboardItem(leaderboardTuples[i], leaderboardView[i], i);
            }
            else
            {
                TourneyItemView itemview = GameObject.Instantiate(cloneReferene);
                // worldPositionStays false keeps the template's local layout values, placing the
                // clone in the same container as the template.
                itemview.transform.SetParent(cloneReferene.transform.parent, false);
                leaderboardView.Add(itemview);
                SetLeaderboardItem(leaderboardTuples[i], itemview, i);
            }
        }

        for (int j = i; j < leaderboardView.Count; j++)
        {
            leaderboardView[j].gameObject.SetActive(false);
        }
        // Searches the league rows for one whose RankVal equals the player's current league rank
        // and copies its visuals into the pinned row. If no row matches, the pinned row keeps its
        // previous content. The name always comes from local data, not from the row.
        if (tourneyType == TourneyType.LEAGUE)
        {
            int clampedRank = MogasTourneyManager.Instance.LocalTourneyData.CurrenLeagueRank;

            LeagueLBClampRect.Rank = clampedRank;
            TourneyItemView tourneyItemView = LeagueLeaderboardView.Find(x => x.RankVal == clampedRank);
            if (tourneyItemView != null)
            {
                ClampedItem.Name.Set(MogasTourneyManager.Instance.LocalTourneyData.PlayerName);
                ClampedItem.Rank.Set(tourneyItemView.RankVal.ToString());
                ClampedItem.Star.Set(tourneyItemView.ScoreVal.ToString());
                ClampedItem.DisplayImage.sprite = tourneyItemView.DisplayImage.sprite;
                ClampedItem.HueBG.color = tourneyItemView.HueBG.color;
                ClampedItem.Country.sprite = tourneyItemView.Country.sprite;
                ClampedItem.Medal.sprite = tourneyItemView.Medal.sprite;
                // The pinned medal's visibility follows the source row's, so it shows only when
                // that row shows one.
                ClampedItem.Medal.gameObject.SetActive(tourneyItemView.Medal.IsActive());
                ClampedItem.TreasureBase.sprite = tourneyItemView.TreasureBase.sprite;
            }


        }
    }


    /// <summary>
    /// rank is the zero-based list index, not the server rank. Indexes 0, 1 and 2 get gold, silver
    /// and bronze with chest scales 1.3, 1.2 and 1.1; index 3 displays rank 4. Any exception is
    /// caught and logged, and the closing SetActive(true) is then skipped, so the row keeps
    /// whatever it had been set to so far.
    /// </summary>
    private void SetLeaderboardItem(LeaderboardTuple data, TourneyItemView itemView, int rank)
    {
        try
        {
            // Falls back to the raw PlayerId when the tuple carries no player data or no name.
            itemView.SetAttributes((data.PlayerData != null && data.PlayerData.Name != null) ? data.PlayerData.Name : data.PlayerId, data.Score);

            if (rank == 0)
            {
                itemView.SetMedal(GoldMedal);
                itemView.TreasureBase.sprite = GoldChestBase;
                itemView.TreasureBase.transform.localScale = 1.3f * Vector3.one;
            }
            else if (rank == 1)
            {
                itemView.SetMedal(SilverMedal);
                itemView.TreasureBase.sprite = SilverChestBase;
                itemView.TreasureBase.transform.localScale = 1.2f * Vector3.one;
            }
            else if (rank == 2)
            {
                itemView.SetMedal(BronzeMedal);
                itemView.TreasureBase.sprite = BronzeChestBase;
                itemView.TreasureBase.transform.localScale = 1.1f * Vector3.one;
            }
            else
            {
                itemView.SetRank(rank + 1);
                itemView.TreasureBase.sprite = NormalChestBase;
                itemView.TreasureBase.transform.localScale = Vector3.one;
            }
            // The local player's row gets a fully opaque background and the locally stored name;
            // every other row is drawn at 0.25 alpha.
            if (data.PlayerId == MogasTourneyManager.Instance.LocalTourneyData.PlayerId)
            {
                Color imageColor = itemView.BGImage.color;
                itemView.BGImage.color = new Color(imageColor.r, imageColor.g, imageColor.b, 1);
                itemView.Name.Set(MogasTourneyManager.Instance.LocalTourneyData.PlayerName);
            }
            else
            {
                Color imageColor = itemView.BGImage.color;
                itemView.BGImage.color = new Color(imageColor.r, imageColor.g, imageColor.b, 0.25f);
            }

            // Flags load from Resources at "Flags/" plus the lowercased country code; a missing
            // sprite falls back to the generic "Flags/Country" sprite. A null country throws here
            // and goes to the catch.
            Sprite flgSprite = Resources.Load<Sprite>("Flags/" + data.Country.ToLower());
            if (flgSprite != null)
            {
                itemView.Country.sprite = flgSprite;
            }
            else
            {
                itemView.Country.sprite = Resources.Load<Sprite>("Flags/" + "Country");
            }

            // Without player data, a reused row keeps the avatar and hue it showed before.
            if (data.PlayerData != null)
            {
                var profile = PlayerAvtaarPopup.GetAvtarFromId(data.PlayerData.AvtaarId);
                itemView.DisplayImage.sprite = profile.Sprite;
                itemView.HueBG.color = profile.Color;
            }
            // set RankStatus

            if (data.PlayerId != null)
            {
                // Status is looked up by player id and by the row view's own TourneyType, not by
                // the tourneyType passed to UpdateLeaderboard.
                SetRankStatus(MogasTourneyManager.Instance.GetPlayerRankStatus(data.PlayerId, itemView.TourneyType), itemView.RankStatus);
                // The pinned row takes the rank-status icon of the player's own row.
                if (data.PlayerId == MogasTourneyManager.Instance.LocalTourneyData.PlayerId)
                    ClampedItem.RankStatus.sprite = itemView.RankStatus.sprite;
            }
            itemView.gameObject.SetActive(true);
        }
        catch (Exception e)
        {
            Debug.LogError("Handled Error :" + e.Message);
        }
    }

    /// <summary>
    /// UP and DOWN raise RankStatusChanged(true) and get arrow sprites; NO_CHANGE and UNKNOWN both
    /// show RankSame. Any other value leaves the sprite unchanged. Exceptions, including any thrown
    /// by event subscribers, are logged as a warning.
    /// </summary>
    private void SetRankStatus(RankStatus rankStatus, Image rankStatusImage)
    {
        try
        {
            if (rankStatus != RankStatus.NO_CHANGE && rankStatus != RankStatus.UNKNOWN)
            {
                RankStatusChanged(true);
            }
            switch (rankStatus)
            {
                case RankStatus.DOWN:
                    rankStatusImage.sprite = RankDown;
                    break;
                case RankStatus.UP:
                    rankStatusImage.sprite = RankUp;
                    break;
                case RankStatus.NO_CHANGE:
                    rankStatusImage.sprite = RankSame;
                    break;
                case RankStatus.UNKNOWN:
                    rankStatusImage.sprite = RankSame;
                    break;
            }
        }
        catch
        {
            Debug.LogWarning("no sprite found for rank status");
        }
    }

    /// <summary>
    /// The global list is requested through the manager's GetTourneyLeaderboard.
    /// </summary>
    private void GetGlobalLeaderboard()
    {
        MogasTourneyManager.Instance.GetTourneyLeaderboard();
    }

    private void GetLeagueLeaderboard()
    {
        MogasTourneyManager.Instance.GetLeagueLeaderboard();
    }

    private void GetCountryLeaderboard()
    {
        MogasTourneyManager.Instance.GetCountryLeaderboard();
    }
    private void GetPremiumLeaderboard()
    {
        MogasTourneyManager.Instance.GetPremiumLeaderboard();
    }

    #endregion

    #region Component Result

    /// <summary>
    /// Shows the pinned row only when the player is in a league; otherwise it shows the
    /// registration prompt. It then sets the header, activates the league panel, moves the UI to
    /// the tab and sends both analytics hits.
    /// </summary>
    public void OnLeagueButtonClick()
    {
        ResetDefaults();
        if (MogasTourneyManager.Instance.LocalTourneyData.OnGoingTourneyLeagueId != null)
        {
            HideRegisterForTourneyPopup();
            ClampedItem.gameObject.SetActive(true);
        }
        else
        {
            ShowRegisterForTourneyPopup();
            ClampedItem.gameObject.SetActive(false);
        }
        TourneyHeader.Set(TextStrings.Get(Localization.rowIds.ID_TOURNEY_LEAGUE));
        LeagueParent.gameObject.SetActive(true);
        TourneyUITransitions.MoveUITo(TourneyUITransitions.Tab.League);

        WelrinorGoogleAnalytics.Instance.SendEventHit("TourneyButton", "TourneyLeague");
        WelrinorFire.WelrinorFirebaseAnalytics.SendButtonHit("TourneyLeague", "MapButton");
    }

    public void OnGlobalButtonClick()
    {
        ResetDefaults();
        TourneyHeader.Set(TextStrings.Get(Localization.rowIds.ID_TOURNEY_GLOBAL));
        GlobalParent.gameObject.SetActive(true);
        TourneyUITransitions.MoveUITo(TourneyUITransitions.Tab.Global);
        WelrinorGoogleAnalytics.Instance.SendEventHit("TourneyButton", "TourneyGlobal");
        WelrinorFire.WelrinorFirebaseAnalytics.SendButtonHit("TourneyGlobal", "MapButton");
    }

    public void OnCountryButtonClick()
    {
        ResetDefaults();
        TourneyHeader.Set(TextStrings.Get(Localization.rowIds.ID_TOURNEY_COUNTRY));
        TourneyUITransitions.MoveUITo(TourneyUITransitions.Tab.Country);
        WelrinorGoogleAnalytics.Instance.SendEventHit("TourneyButton", "TourneyCountry");
        WelrinorFire.WelrinorFirebaseAnalytics.SendButtonHit("TourneyCountry", "MapButton");

    }

    public void OnPremiumButtonClick()
    {
        ResetDefaults();
        TourneyHeader.Set(TextStrings.Get(Localization.rowIds.ID_TOURYEY_VIP));
        TourneyUITransitions.MoveUITo(TourneyUITransitions.Tab.Premium);
        WelrinorGoogleAnalytics.Instance.SendEventHit("TourneyButton", "TourneyPremium");
        WelrinorFire.WelrinorFirebaseAnalytics.SendButtonHit("TourneyPremium", "MapButton");

    }

    public void OnPlayerProfileClick()
    {
        ResetDefaults();
        TourneyHeader.Set(TextStrings.Get(Localization.rowIds.ID_TOURNEY_PROFILE));
        TourneyUITransitions.MoveUITo(TourneyUITransitions.Tab.Profile);
        WelrinorGoogleAnalytics.Instance.SendEventHit("TourneyButton", "TourneyProfile");
        WelrinorFire.WelrinorFirebaseAnalytics.SendButtonHit("TourneyProfile", "MapButton");
    }

    public void OnPlayerNameEditClick()
    {
        PlayerNameChangePopup.Show();
    }

    public void OnInfoClick()
    {
        TourneyInfoUI.SetActive(true);
        TourneyInfoUI.GetComponent<PlaneTweener>().Show(null);
    }

    public void OnInfoClose()
    {
        TourneyInfoUI.GetComponent<PlaneTweener>().CloseDisable();
    }

    /// <summary>
    /// Doesn't call ResetDefaults, so the pinned row keeps its visibility. The last-season list is
    /// reloaded on every click.
    /// </summary>
    public void OnLastSeasonClick()
    {
        TourneyUITransitions.MoveUITo(TourneyUITransitions.Tab.LastSeason);
        TourneyHeader.Set(TextStrings.Get(Localization.rowIds.ID_TOURNEY_LAST_SEASON));
        OnLastSeasonLeaderboardRefresh();
    }

    #endregion

    #region Utils

    private void ShowRegisterForTourneyPopup()
    {
        RegisterForTourneyPopup.SetActive(true);
    }

    private void HideRegisterForTourneyPopup()
    {
        RegisterForTourneyPopup.SetActive(false);
    }

    /// <summary>
    /// Called first by each tab handler except last season, so the pinned row stays hidden unless
    /// the league handler shows it again.
    /// </summary>
    private void ResetDefaults()
    {
        ClampedItem.gameObject.SetActive(false);
    }

    #endregion

    #region Component

    /// <summary>
    /// Declared with new, so this body runs only when called through a TourneyPopup-typed
    /// reference; a call through the base type runs base.Show alone. SetProfile already requests
    /// all four lists. The league request is repeated only when the player is enrolled, and the
    /// other three are requested again by GetAllLeaderboards.
    /// </summary>
    public new void Show()
    {
        base.Show();
        SetProfile();

        if (MogasTourneyManager.Instance.LocalTourneyData.OnGoingTourneyLeagueId != null)
        {
            MogasTourneyManager.Instance.GetLeagueLeaderboard();
        }
        else
        {
            ShowRegisterForTourneyPopup();
        }

        GetAllLeaderboards();
        // The offline popup is only switched on here; nothing in this method hides it when back
        // online.
        if (WelrinorReachability.Instance.IsOffline)
        {
            OfflinePopup.SetActive(true);
        }
        BottomBarTween.Show(null);
    }

    private void GetAllLeaderboards()
    {
        MogasTourneyManager.Instance.GetCountryLeaderboard();
        MogasTourneyManager.Instance.GetTourneyLeaderboard();
        MogasTourneyManager.Instance.GetPremiumLeaderboard();
    }



    /// <summary>
    /// Also hides the base method with new, so the bottom-bar close runs only through a
    /// TourneyPopup-typed reference.
    /// </summary>
    public new void Hide()
    {
        base.Hide();
        BottomBarTween.Close();
    }
    #endregion
}
