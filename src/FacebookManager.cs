using Welrinor;

/// <summary>Stand-in for the Facebook service: there is no Facebook session on this machine.</summary>
public class FacebookManager : WelrinorSingleton<FacebookManager>
{
}
