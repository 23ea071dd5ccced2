using Welrinor;

/// <summary>
/// Stand-in for the game-services sign-in: no sign-in service is reachable on this machine, so
/// the player stays signed out and Connect has nothing to reach.
/// </summary>
public class LoginManager : WelrinorSingleton<LoginManager>
{
    public bool IsConnected
    {
        get { return false; }
    }

    public void Connect()
    {
    }
}
