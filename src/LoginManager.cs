using Welrinor;

/// <summary>
/// The game-services sign-in: it signs in at start and hands on to the game services
/// (UM_GameServiceManager), whose connection it reports.
/// </summary>
public class LoginManager : WelrinorSingleton<LoginManager>
{
    public override void Initialize()
    {
        Connect();
    }

    public bool IsConnected
    {
        get { return UM_GameServiceManager.Instance.IsConnected; }
    }

    public void Connect()
    {
        UM_GameServiceManager.Instance.Connect();
    }
}
