namespace Welrinor
{
    /// <summary>Stand-in for the login reporting service: nothing is reported from this machine.</summary>
    public class WelrinorLoginReporter : WelrinorSingleton<WelrinorLoginReporter>
    {
    }
}
