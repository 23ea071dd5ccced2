/*
 * Keeps the bubble sprite arrays and a backlight colour on one singleton, with the normal sprites
 * read through BubbleSprites.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.U2D;

public class BubbleHolder : WelrinorSingletonSafe<BubbleHolder>
{
    [SerializeField] private Sprite[] normalBubbleSprites;
    public Sprite[] BlankBubbleSprites;
    public Sprite[] BubbleHighlightSprites;

    public Color BACKLIGHT_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.9f);
    
    public Sprite[] BubbleSprites
    {
        get { return normalBubbleSprites; }
    }
}
