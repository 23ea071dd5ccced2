// Stand-in for the GameAnalytics SDK (analytics service): keeps the design events it was sent; nothing leaves the machine.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<KeyValuePair<string, float>> DesignEvents = new List<KeyValuePair<string, float>>();

        public static void NewDesignEvent(string eventName, float eventValue = 0f)
        {
            DesignEvents.Add(new KeyValuePair<string, float>(eventName, eventValue));
        }
    }
}
