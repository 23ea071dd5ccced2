namespace Welrinor
{
    /// <summary>
    /// Where a popup is anchored; None keeps the prefab's pivot.
    /// </summary>
    public enum WelrinorPivot
    {
        None,
        Center,
        Top,
        Bottom,
        Left,
        Right,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
