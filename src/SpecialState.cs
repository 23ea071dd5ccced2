/// <summary>
/// Moments of play that the animated figures react to with a one-shot animation.
/// </summary>
public enum SpecialState
{
    BirdRescued,
    EnemyHit,
    Combo,
    BubbleHit,
    BubbleMiss
}
