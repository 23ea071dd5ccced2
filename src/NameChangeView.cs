using Welrinor;
using Welrinor.Mogas.API;

/// <summary>
/// The name picker of the tournament profile: offers random names until the player keeps one.
/// </summary>
public class NameChangeView : EverActivePopup
{
    public WelrinorText NameText;

    /// <summary>Opens with the player's current name, or a new random one.</summary>
    public new void Show()
    {
        TourneyData data = MogasTourneyManager.Instance.LocalTourneyData;
        NameText.Set(data.PlayerName ?? RandomNameUtil.GetRandomName());
        base.Show();
    }

    public void OnRandomClick()
    {
        NameText.Set(RandomNameUtil.GetRandomName());
    }

    public void OnConfirmClick()
    {
        MogasTourneyManager.Instance.LocalTourneyData.PlayerName = NameText.Get();
        Hide();
    }
}
