using Welrinor;

namespace WelrinorFire
{
    /// <summary>Stand-in for the Firebase start-up: no Firebase service on this machine.</summary>
    public class WelrinorFireInitializer : WelrinorSingleton<WelrinorFireInitializer>
    {
    }
}
