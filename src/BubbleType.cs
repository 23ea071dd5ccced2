/// <summary>
/// Special bubbles that levels introduce (see UnlockManager.newBalls).
/// </summary>
public enum BubbleType
{
    BLACK_STONE,
    THUNDERBALL,
    STAR_BUBBLE,
    FROST_BUBBLE,
    STONE_BUBBLE,
    SKELETON_BUBBLE,
    MUSHROOM,
    HORIZONTAL_SCROLLER,
    SPIDER_BUBBLE,
    PIRATE_SHIPWHEEL,
    SMILEY_BUBBLE
}
