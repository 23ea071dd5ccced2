// Stand-in for the GameAnalytics SDK (analytics service): src only imports the namespace; nothing leaves the machine.
namespace GameAnalyticsSDK
{
    static class GameAnalytics
    {
    }
}
