using Welrinor.Mogas.API;

/// <summary>
/// The map's tournament button. A player not yet in a tournament gets the welcome popup first;
/// otherwise the tournament popup opens on the league board. When a season has ended with a
/// result not yet collected, the reward popup is shown once.
/// </summary>
public class TourneyButton : CancelAutoPlayButton
{
    public TourneyPopup TourneyPopup;
    public TourneyWelcomPopupView WelcomePopup;
    public TourneyRewardPopupView RewardPopup;

    private bool rewardShown;

    /// <summary>Asks the server for the tournament again and lets the button work only while one is on.</summary>
    void Start()
    {
        MogasTourneyManager.Instance.RefreshTourney();
        IsInteractable = MogasTourneyManager.Instance.IsTourneyEnable;
    }

    /// <summary>
    /// The welcome popup's Enter: the player joins, and the tournament opens on the league board
    /// under the name popup that follows.
    /// </summary>
    public void CheckTourneyStatus()
    {
        MogasTourneyManager.Instance.RefreshTourney();
        MogasTourneyManager.Instance.Enter();
        ShowLeague();
    }

    void Update()
    {
        TourneyData data = MogasTourneyManager.Instance.LocalTourneyData;
        bool rewardDue = data.PreviousTourneyPlayerReward != null && !data.IsPreviousRewardCollected;
        if (rewardDue && !rewardShown)
        {
            RewardPopup.Show();
        }
        rewardShown = rewardDue;
    }

    protected override void OnClick()
    {
        base.OnClick();
        MogasTourneyManager manager = MogasTourneyManager.Instance;
        if (manager.LocalTourneyData.OnGoingTourneyLeagueId == null && manager.PreviousLocalTourneyData == null)
        {
            WelcomePopup.Show();
            return;
        }
        ShowLeague();
    }

    private void ShowLeague()
    {
        TourneyPopup.Show();
        TourneyPopup.OnLeagueButtonClick();
    }
}
