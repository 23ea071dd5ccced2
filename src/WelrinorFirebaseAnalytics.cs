namespace WelrinorFire
{
    /// <summary>
    /// Stand-in for the Firebase analytics service: events have nowhere to go on this machine.
    /// </summary>
    public static class WelrinorFirebaseAnalytics
    {
        public static void SendBoostAddedHit(BoostType boost, string reason, int quantity)
        {
        }

        public static void SendBoostSpendHit(BoostType boost, int level)
        {
        }

        public static void SendBoostPackPurchased(int count)
        {
        }

        public static void SendButtonHit(string button, string screen)
        {
        }

        public static void ThemeCharacterSelected(CharacterTheme theme)
        {
        }
    }
}
