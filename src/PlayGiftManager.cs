using Welrinor;

/// <summary>Stand-in for the store's play-gift service: no gifts come from it here.</summary>
public class PlayGiftManager : WelrinorSingleton<PlayGiftManager>
{
}
