/// <summary>
/// On enter, refreshes the tourney button's status, then shows the name popup and hides this popup.
/// </summary>
public class TourneyWelcomPopupView : EverActivePopup
{
    public NameChangeView NameChangePopup;

    public TourneyButton TourneyButton;

    public void OnEnterClick()
    {
        TourneyButton.CheckTourneyStatus();
        ShowEnterNamePopup();
    }

    private void ShowEnterNamePopup()
    {
        NameChangePopup.Show();
        Hide();
    }
}
