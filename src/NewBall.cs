/// <summary>
/// A special bubble and the level that introduces it.
/// </summary>
public class NewBall
{
    public int level;
    public BubbleType type;

    public NewBall(int level, BubbleType type)
    {
        this.level = level;
        this.type = type;
    }
}
