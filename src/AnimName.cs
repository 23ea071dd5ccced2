/// <summary>
/// Names of the Spine animations of the game scene's figures.
/// </summary>
public static class AnimName
{
    /// <summary>
    /// The player character: Idle[0] is the looping idle, Idle[1] a one-shot idle variant.
    /// </summary>
    public static class PlayerAnimation
    {
        public static readonly string[] Idle = { "Idle", "Idle_2" };
        public static readonly string[] Win = { "Win" };
    }

    /// <summary>
    /// A dragon's animations; each kind of dragon prefixes its own names. Die_Ctd is the loop
    /// played after Die, empty for a kind that has none.
    /// </summary>
    public class EnemyAnimation
    {
        public readonly string Entry;
        public readonly string Idle;
        public readonly string Aim;
        public readonly string Hit;
        public readonly string Die;
        public readonly string Die_Ctd;
        public readonly string Happy;
        public readonly string Continue;
        public readonly string Bubble_Hit;
        public readonly string Bubble_Miss;

        protected EnemyAnimation(string prefix, bool deathLoop)
        {
            Entry = prefix + "Entry";
            Idle = prefix + "Idle";
            Aim = prefix + "Aim";
            Hit = prefix + "Hit";
            Die = prefix + "Die";
            Die_Ctd = deathLoop ? prefix + "Die_Ctd" : string.Empty;
            Happy = prefix + "Happy";
            Continue = prefix + "Continue";
            Bubble_Hit = prefix + "Bubble_Hit";
            Bubble_Miss = prefix + "Bubble_Miss";
        }
    }

    public class BossAnimation : EnemyAnimation
    {
        public BossAnimation() : base("Boss_", true)
        {
        }
    }

    public class MinionAnimation : EnemyAnimation
    {
        public MinionAnimation() : base("Minion_", false)
        {
        }
    }
}
