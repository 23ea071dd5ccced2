using Welrinor;

/// <summary>Checks for gifts the studio grants from its admin panel. Stand-in for that service: no admin gifts reach this machine.</summary>
public class AdminGiftChecker : WelrinorSingleton<AdminGiftChecker>
{
}
