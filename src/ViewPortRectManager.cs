using Welrinor;

/// <summary>Fits camera view-port rects to the screen; it has no setup work of its own.</summary>
public class ViewPortRectManager : WelrinorSingleton<ViewPortRectManager>
{
}
