namespace Welrinor.ABTest
{
    /// <summary>
    /// Feature switches of the remote config, at their default values (no remote config service here).
    /// </summary>
    public static class WelrinorFireConfig
    {
        public static bool ENABLE_NEVERLAND = true;
        public static bool ENABLE_RIGGING = false;
        public static bool ENABLE_RIGGED_22 = false;
        public static bool ENABLE_RIGGED_99 = false;
    }
}
