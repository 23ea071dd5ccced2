// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api; ads service): src only imports the namespace.
namespace GoogleMobileAds.Api
{
    static class MobileAds
    {
    }
}
