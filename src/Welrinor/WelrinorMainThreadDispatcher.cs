namespace Welrinor
{
    /// <summary>Runs work handed from other threads on the main thread; it has no setup work of its own.</summary>
    public class WelrinorMainThreadDispatcher : WelrinorSingleton<WelrinorMainThreadDispatcher>
    {
    }
}
