// Stand-in for the AppsFlyer SDK's callback object (install attribution service): keeps whether tracking was started; nothing is sent.
using SA.Common.Pattern;

public class AppsFlyerTrackerCallbacks : Singleton<AppsFlyerTrackerCallbacks>
{
    public bool IsInitialized { get; private set; }

    public void Initialize()
    {
        IsInitialized = true;
    }
}
