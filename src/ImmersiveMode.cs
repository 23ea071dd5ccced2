using Welrinor;

/// <summary>
/// Stand-in for Android's immersive (full-screen) mode: it records that it was asked for.
/// </summary>
public class ImmersiveMode : WelrinorSingleton<ImmersiveMode>
{
    public bool IsEnabled { get; private set; }

    public void EnableImmersiveMode()
    {
        IsEnabled = true;
    }
}
