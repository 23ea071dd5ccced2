// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api; ads service): keeps the app id it was started with.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
        }
    }
}
