/// <summary>
/// Kinds of daily quest task.
/// </summary>
public enum WelrinorQuestType
{
    BUBBLE,
    STARS,
    DRAGON,
    BOOST,
    BABY_BIRD
}
