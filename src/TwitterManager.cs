using Welrinor;

/// <summary>Stand-in for the Twitter service: there is no Twitter session on this machine.</summary>
public class TwitterManager : WelrinorSingleton<TwitterManager>
{
}
