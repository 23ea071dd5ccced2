namespace Welrinor
{
    /// <summary>Build settings of the studio library: which store this build is for.</summary>
    public static class WelrinorLibSetting
    {
        // This build is for the Google Play store.
        private const bool AMAZON = false;
        private const bool AMAZON_UNDERGROUND = false;

        public static bool IsAmazon()
        {
            return AMAZON;
        }

        public static bool IsAmazonUnderground()
        {
            return AMAZON_UNDERGROUND;
        }
    }
}
