/// <summary>
/// Fixed game-economy settings: prices, gift tables, continue values and build flags.
/// </summary>
public static class AppConfig
{
    public static bool TEST = false;

    public static bool HIDE_HEADER = false;

    /// <summary>
    /// Scales every gem price (boosts, lives, continues, spins); prices are truncated after scaling.
    /// </summary>
    public static float ConfigAdjustFactor = 1f;

    /// <summary>
    /// Continue price steps in gems; the step starts higher on later levels and rises with each
    /// continue in a level.
    /// </summary>
    public static readonly int[] ContinueCost = { 10, 15, 20, 25, 30, 40, 50, 60 };

    public static int MAX_CONTINUE_COST = 100;

    public static readonly int[] CONTINUE_REWARDED_VIDEO_BALLS = { 3, 4, 5 };

    /// <summary>
    /// Levels whose Next Level button loads the next level at once instead of going to the map.
    /// </summary>
    public static readonly int[] FastLevels = { 1, 2, 3 };

    /// <summary>
    /// Gem price of a bought spin; the index is the number of spins bought since the last free one.
    /// </summary>
    public static readonly int[] SPIN_WHEEL_COST = { 15, 25, 40, 60 };

    public static readonly int[] GoldGiftQuest = { 5, 10, 15, 20 };

    public static readonly int[] GoldGiftSpinWheel = { 5, 10, 15 };

    public static readonly int[] GoldGiftSpinWheel_FreeUser = { 3, 5, 10 };

    public static readonly RiggedLevel[] RiggedLevelData = { new RiggedLevel(22, 3), new RiggedLevel(99, 3) };

    /// <summary>
    /// Larger gem gifts for the first gift of each kind.
    /// </summary>
    public static class FirstGoldGift
    {
        public static readonly int[] GoldGiftQuest = { 25, 30 };

        public static readonly int[] GoldGiftSpinWheel = { 20, 25 };
    }

    /// <summary>
    /// Gem price of one Neverland boost.
    /// </summary>
    public static class BoostCost
    {
        public const int FREEZE = 30;
        public const int SUPER_BOMB = 40;
        public const int PARACHUTE = 30;
        public const int SHEILD = 35;
        public const int DOUBLE_KEY = 25;
    }

    /// <summary>
    /// A level made harder for its first MaxTrial plays.
    /// </summary>
    public class RiggedLevel
    {
        public readonly int Level;
        public readonly int MaxTrial;

        public RiggedLevel(int level, int maxTrial)
        {
            Level = level;
            MaxTrial = maxTrial;
        }
    }
}
