using UnityEngine;

/// <summary>
/// Scrolls the map by dragging. scrollPosition is in world units times 100 (the map reads it to
/// place the camera); a drag moves the map with the finger and, when flipping is allowed, a
/// released drag glides on and slows down.
/// </summary>
public class TouchScroller : MonoBehaviour
{
    /// <summary>
    /// Share of the glide speed kept each frame.
    /// </summary>
    private const float FLIP_KEEP = 0.92f;
    private const float FLIP_STOP = 0.5f;

    /// <summary>
    /// Off while a popup is open or the map scrolls by itself.
    /// </summary>
    public static bool Enabled = true;
    /// <summary>
    /// Off while the map is loading a world: a released drag does not glide.
    /// </summary>
    public static bool EnableFlip = true;

    public Vector2 scrollPosition;

    private bool dragging;
    private float lastPointerY;
    private float glide;

    public static bool IsEnabled()
    {
        return Enabled;
    }

    private void Update()
    {
        if (!Enabled)
        {
            dragging = false;
            glide = 0f;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            dragging = true;
            glide = 0f;
            lastPointerY = Input.mousePosition.y;
        }
        else if (dragging && Input.GetMouseButton(0))
        {
            // Screen pixels to scroll units: the screen's height spans twice the camera size.
            float moved = (Input.mousePosition.y - lastPointerY) * Camera.main.orthographicSize * 200f / Screen.height;
            lastPointerY = Input.mousePosition.y;
            scrollPosition.y -= moved;
            glide = -moved;
        }
        else
        {
            dragging = false;
            if (!EnableFlip || Mathf.Abs(glide) < FLIP_STOP)
            {
                glide = 0f;
                return;
            }
            scrollPosition.y += glide;
            glide *= FLIP_KEEP;
        }
    }
}
