using UnityEngine;

/// <summary>
/// Keeps the pinned copy of the player's row inside the leaderboard's viewport: it sits where the
/// player's row is and sticks to the top or bottom edge when that row is scrolled out of view.
/// </summary>
public class ScrollRectClamp : MonoBehaviour
{
    public RectTransform Viewport;
    public RectTransform Content;
    public RectTransform PinnedRow;
    public float RowHeight = 100;

    /// <summary>Set once the league board is filled.</summary>
    public bool CanClamp { get; set; }
    /// <summary>The player's 1-based rank on the board.</summary>
    public int Rank { get; set; }

    void LateUpdate()
    {
        if (!CanClamp || Rank <= 0)
        {
            return;
        }
        // Distance from the viewport's top to the player's row; the content scrolls up as its
        // anchored y grows.
        float rowTop = (Rank - 1) * RowHeight - Content.anchoredPosition.y;
        float y = Mathf.Clamp(rowTop, 0, Mathf.Max(0, Viewport.rect.height - RowHeight));
        PinnedRow.anchoredPosition = new Vector2(PinnedRow.anchoredPosition.x, -y);
    }
}
