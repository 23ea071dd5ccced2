namespace Welrinor
{
    /// <summary>The device and advertising identifiers; it has no setup work of its own.</summary>
    public class WelrinorIdentifiers : WelrinorSingleton<WelrinorIdentifiers>
    {
    }
}
