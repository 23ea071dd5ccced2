/*
 * Builds the tournament part of the game in code: it registers factories for the chest prefabs,
 * adds the two tournament manager objects to the first scene, and assembles the map HUD's popups
 * with their fields and button callbacks wired. AddToMap creates the shared pieces first, because
 * later popups are handed them: the name popup goes to both the welcome and the tournament popup,
 * and the reward popup goes to the tournament popup's tabs. RewardPopup fetches the chest prefabs
 * by the same "Tourney/" keys that RegisterPrefabs registers them under. Every popup comes from
 * Popup<T>, so each starts active but invisible.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Welrinor.Mogas.API;

/// <summary>What the scenes and prefabs hold for issue 10's part of the game.</summary>
public static class Tourney
{
    /// <summary>
    /// These names serve both as prefab keys under "Tourney/" and as the dialog keys on the reward
    /// popup, so adding a name here adds both a prefab and a reward-popup entry.
    /// </summary>
    private static readonly string[] Chests = { "GoldenChest", "SilverChest", "BronzeChest", "WoodenChest" };

    /// <summary>The chest's scale-up clip: its animation event at the end calls OnScaleUpEnd.</summary>
    private const float ScaleUpTime = 0.5f;

    public static void RegisterPrefabs()
    {
        foreach (string chest in Chests)
        {
            // Each foreach iteration has its own chest variable, so each factory names its object
            // after its own chest rather than the last one.
            Host.RegisterPrefab("Tourney/" + chest, () =>
            {
                GameObject go = Make.Object(chest);
                // A MeshRenderer and a SkeletonAnimation are what a Spine skeleton needs to be
                // drawn; no skeleton data is assigned here.
                go.AddComponent<MeshRenderer>();
                go.AddComponent<Spine.Unity.SkeletonAnimation>();
                return go;
            });
        }
    }

    /// <summary>Scene 0: the tournament server's stand-in and the tournament client.</summary>
    public static void AddManagers()
    {
        Make.Add<TourneyResponseStub>("TourneyResponseStub");
        Make.Add<MogasTourneyManager>("MogasTourneyManager");
    }

    /// <summary>The map's HUD: the tourney button, the tournament, reward, welcome, name and avatar popups.</summary>
    public static void AddToMap(Transform canvas)
    {
        // The TourneyButton component goes on the object Make.Button returns; its three popup
        // fields are filled at the end of this method.
        TourneyButton button = Make.Button("TourneyButton", canvas, "Tourney").gameObject.AddComponent<TourneyButton>();
        Make.Add<TourneyToggle>("TourneyToggle", canvas).PanelWithTourney = button.gameObject;

        // This single name popup is shared by the welcome popup and the tournament popup.
        NameChangeView names = Popup<NameChangeView>("NameChangePopup", canvas);
        names.NameText = Label("Name", names.transform);
        Make.Button("RandomNameButton", names.transform, "Random", names.OnRandomClick);
        Make.Button("ConfirmNameButton", names.transform, "OK", names.OnConfirmClick);

        TourneyWelcomPopupView welcome = Popup<TourneyWelcomPopupView>("TourneyWelcomePopup", canvas);
        welcome.NameChangePopup = names;
        welcome.TourneyButton = button;
        Make.Button("EnterButton", welcome.transform, "Enter", welcome.OnEnterClick);

        // The reward popup is built first because TourneyPopup hands it to the tab controller, so
        // the button and the tabs hold the same instance.
        button.RewardPopup = RewardPopup(canvas);
        button.TourneyPopup = TourneyPopup(canvas, names, button.RewardPopup);
        button.WelcomePopup = welcome;
    }

    private static TourneyPopup TourneyPopup(Transform canvas, NameChangeView names, TourneyRewardPopupView rewards)
    {
        TourneyPopup popup = Popup<TourneyPopup>("TourneyPopup", canvas);
        Transform t = popup.transform;
        popup.TourneyHeader = Label("Header", t);
        TourneyTimer timer = popup.gameObject.AddComponent<TourneyTimer>();
        GameObject normalInfo = Make.Object("NormalTextInfo", t);
        timer.NormalTimerTimerText = Label("Timer", normalInfo.transform);
        // The false argument creates the object inactive, so the normal info panel is the only one
        // shown at first.
        GameObject premiumInfo = Make.Object("PremiumTextInfo", t, false);
        timer.PremiumTimerText = Label("Timer", premiumInfo.transform);
        GameObject rewardInfo = Make.Object("RewardTextInfo", t, false);

        TourneyUITransitions tabs = Make.Add<TourneyUITransitions>("Tabs", t);
        tabs.TourneyPopup = popup;
        tabs.TourneyRewardPopupView = rewards;
        tabs.NormalTextInfo = normalInfo;
        tabs.PremiumTextInfo = premiumInfo;
        tabs.RewardTextInfo = rewardInfo;
        tabs.TransitionTime = 0.1f;
        Make.Button("CollectRewardButton", rewardInfo.transform, "Collect", tabs.CollectReward);
        // Tab stores the button's Image in the XButton field and its Transform in the XB field.
        // Its label is the name without "Button", so "ProfileButton" is labelled "Profile".
        tabs.ProfileButton = Tab("ProfileButton", tabs, popup.OnPlayerProfileClick, out tabs.ProfileB);
        tabs.LeagueButton = Tab("LeagueButton", tabs, popup.OnLeagueButtonClick, out tabs.LeagueB);
        tabs.GlobalButton = Tab("GlobalButton", tabs, popup.OnGlobalButtonClick, out tabs.GlobalB);
        tabs.CountryButton = Tab("CountryButton", tabs, popup.OnCountryButtonClick, out tabs.CountryB);
        tabs.PremiumButton = Tab("PremiumButton", tabs, popup.OnPremiumButtonClick, out tabs.PremiumB);
        tabs.LastSeasonButton = Tab("LastSeasonButton", tabs, popup.OnLastSeasonClick, out tabs.LastSeasonB);
        popup.TourneyUITransitions = tabs;

        Transform profile = Make.Object("Profile", t).transform;
        popup.PlayerName = Label("PlayerName", profile);
        popup.CurrentRank = Label("CurrentRank", profile);
        popup.BestRank = Label("BestRank", profile);
        popup.TotalStars = Label("TotalStars", profile);
        popup.PlayerAvtaarImage = Make.Add<Image>("Avtaar", profile);
        Make.Button("EditNameButton", profile, "Edit", popup.OnPlayerNameEditClick);
        popup.PlayerNameChangePopup = names;
        popup.PlayerAvtaarPopup = AvtaarPopup(canvas);
        // The Show method group binds to the avatar popup held at this moment, so the popup must
        // be created on the line above.
        Make.Button("AvtaarButton", profile, "Avatar", popup.PlayerAvtaarPopup.Show);

        GameObject league = Make.Object("LeagueBoard", t);
        popup.LeagueLBClampRect = league.AddComponent<ScrollRectClamp>();
        // These RectTransform casts throw InvalidCastException unless the objects carry a
        // RectTransform.
        popup.LeagueLBClampRect.Viewport = (RectTransform)league.transform;
        popup.LeagueItemReference = Board("League", league.transform, TourneyType.LEAGUE, out popup.LeagueParent);
        // LeagueParent is only set through Board's out parameter on the line before, so this
        // assignment has to follow that call.
        popup.LeagueLBClampRect.Content = (RectTransform)popup.LeagueParent.transform;
        // The pinned row sits directly under the board, outside the scrolled content. Row creates
        // it inactive, so it is switched on explicitly.
        popup.ClampedItem = Row("PinnedRow", league.transform, TourneyType.LEAGUE);
        popup.ClampedItem.gameObject.SetActive(true);
        popup.LeagueLBClampRect.PinnedRow = (RectTransform)popup.ClampedItem.transform;
        popup.GlobalItemReference = Board("Global", t, TourneyType.GLOBAL, out popup.GlobalParent);
        popup.CountryItemReference = Board("Country", t, TourneyType.COUNTRY, out popup.CountryParent);
        popup.PremiumItemReference = Board("Premium", t, TourneyType.PREMIUM, out popup.PremiumParent);
        // The last-season board reuses league-type rows.
        popup.LastSeasonItemReference = Board("LastSeason", t, TourneyType.LEAGUE, out popup.LastSeasonParent);
        // The "no data" notice is a hidden child of the last-season board.
        popup.NoLastSeasonDataPopup = Make.Object("NoLastSeasonData", popup.LastSeasonParent.transform, false);
        popup.RegisterForTourneyPopup = Make.Object("RegisterForTourney", t, false);
        popup.OfflinePopup = Make.Object("Offline", t, false);
        popup.TourneyInfoUI = Make.Object("TourneyInfo", t, false);
        Make.Button("CloseButton", t, "Close", popup.Hide);
        return popup;
    }

    /// <summary>A board: its parent holds the hidden row that the rows are cloned from, first.</summary>
    private static TourneyItemView Board(string name, Transform parent, TourneyType type, out GameObject board)
    {
        // The board object is created active, but its row is an inactive template that the rows
        // are cloned from.
        board = Make.Object(name, parent);
        return Row(name + "Row", board.transform, type);
    }

    private static TourneyItemView Row(string name, Transform parent, TourneyType type)
    {
        // The row is inactive and carries only a TourneyItemView and an Image as its background.
        GameObject row = Make.Object(name, parent, false);
        TourneyItemView view = row.AddComponent<TourneyItemView>();
        view.TourneyType = type;
        view.BGImage = row.AddComponent<Image>();
        return view;
    }

    private static Image Tab(string name, TourneyUITransitions tabs, Action onClick, out Transform transform)
    {
        Button button = Make.Button(name, tabs.transform, name.Replace("Button", ""), onClick);
        transform = button.transform;
        // This is the button object's own Image, or null if it has none.
        return button.GetComponent<Image>();
    }

    private static ProfileChangeView AvtaarPopup(Transform canvas)
    {
        ProfileChangeView popup = Popup<ProfileChangeView>("AvtaarPopup", canvas);
        // Eight avatars, ids 1 to 8, load their sprites from "Tourney/Avtaar1" to
        // "Tourney/Avtaar8". Resources.Load gives null for a missing sprite. ToList loads them all
        // now. The colour shifts from green to red: i=1 gives (0.125, 0.875, 0.5), and i=8 gives
        // (1, 0, 0.5).
        popup.PlayerProfileAvtaars = Enumerable.Range(1, 8).Select(i => new ProfileChangeView.ProfileAvtaar
        {
            Id = i,
            Sprite = Resources.Load<Sprite>("Tourney/Avtaar" + i),
            Color = new Color(i / 8f, 1f - i / 8f, 0.5f, 1f)
        }).ToList();
        // An inactive button serves as the template for the avatar entries.
        Button reference = Make.Button("Avtaar", popup.transform);
        reference.gameObject.SetActive(false);
        popup.AvtaarReference = reference.gameObject.AddComponent<AvtaarView>();
        return popup;
    }

    /// <summary>The last season's ranks and the league and global chests; a chest's tap opens it.</summary>
    private static TourneyRewardPopupView RewardPopup(Transform canvas)
    {
        TourneyRewardPopupView popup = Popup<TourneyRewardPopupView>("TourneyRewardPopup", canvas);
        Transform t = popup.transform;
        popup.LeagueRank = Label("LeagueRank", t);
        popup.GlobalRank = Label("GlobalRank", t);
        popup.CountryRank = Label("CountryRank", t);
        popup.PremiumRank = Label("PremiumRank", t);
        popup.LeagueRewardView = Chest("LeagueChest", popup);
        // Each chest view is its own reward parent.
        popup.LeagueRewardParent = popup.LeagueRewardView.transform;
        popup.GlobalRewardView = Chest("GlobalChest", popup);
        popup.GlobalRewardParent = popup.GlobalRewardView.transform;
        popup.PremiumRewardView = Chest("PremiumChest", popup);
        popup.PremiumRewardParent = popup.PremiumRewardView.transform;
        foreach (string chest in Chests)
        {
            Dialogs.Set(popup, chest, Host.GetPrefab("Tourney/" + chest));
        }
        Dialogs.Set(popup, "TintBg", Make.Object("TintBg", t, false));
        // The label starts with the current gem count and is rewritten on every GemsChanged.
        // Unity's overloaded == treats a destroyed Text as null, so a destroyed label is not
        // written to.
        Text gems = Make.Text("Gems", t, "Gems " + ItemManager.Gems);
        ItemManager.GemsChanged += () =>
        {
            if (gems != null)
            {
                gems.text = "Gems " + ItemManager.Gems;
            }
        };
        Make.Button("OpenAllButton", t, "Open all", popup.GiveRewards);
        Make.Button("CloseRewardButton", t, "Close", popup.OnClose);
        return popup;
    }

    private static TourneyRewardView Chest(string name, TourneyRewardPopupView popup)
    {
        Button button = Make.Button(name, popup.transform);
        button.gameObject.SetActive(false);
        // The Animator is added so that ScaleUpClip can read its ScaleUp integer.
        button.gameObject.AddComponent<Animator>();
        TourneyRewardView view = button.gameObject.AddComponent<TourneyRewardView>();
        button.onClick.AddListener(view.OnClick);
        // The coroutine runs on the popup because the chest is inactive, and Unity does not start
        // coroutines on inactive objects. The popup stays active, since it is only hidden by its
        // CanvasGroup and scale.
        popup.StartCoroutine(ScaleUpClip(view));
        return view;
    }

    /// <summary>The view's Animator: ScaleUp 1 plays the scale-up clip, whose last frame fires OnScaleUpEnd.</summary>
    private static IEnumerator ScaleUpClip(TourneyRewardView view)
    {
        Animator animator = view.GetComponent<Animator>();
        while (true)
        {
            // This fires once each time ScaleUp becomes 1. For example, if it is set at time t,
            // OnScaleUpEnd runs at t+0.5 of scaled time. The WaitWhile below then holds until
            // ScaleUp leaves 1, so a value that stays at 1 does not fire again.
            yield return new WaitUntil(() => animator.GetInteger("ScaleUp") == 1);
            yield return new WaitForSeconds(ScaleUpTime);
            view.OnScaleUpEnd();
            yield return new WaitWhile(() => animator.GetInteger("ScaleUp") == 1);
        }
    }

    /// <summary>An ever-active popup as the scene holds it: active but hidden until its Show.</summary>
    private static T Popup<T>(string name, Transform canvas) where T : EverActivePopup
    {
        GameObject go = Make.Object(name, canvas);
        go.AddComponent<PlayPlaneSound>();
        T popup = go.AddComponent<T>();
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        // Alpha 0, no interaction, no raycast blocking and zero scale hide the popup while keeping
        // its object active, so its scripts and coroutines keep running.
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
        go.transform.localScale = Vector3.zero;
        return popup;
    }

    private static WelrinorText Label(string name, Transform parent)
    {
        // WelrinorText is added on the same GameObject as the Text that Make.Text creates.
        return Make.Text(name, parent).gameObject.AddComponent<WelrinorText>();
    }
}
