/// <summary>
/// The show/close tween of a popup plane (dialogs, shops, panels).
/// </summary>
public class PlaneTweener : TweenMe
{
    /// <summary>
    /// Whether the plane asks for the frosted backdrop while shown; dialogs that manage their own
    /// overlay turn it off. No frosted backdrop exists in this build, so nothing reads it.
    /// </summary>
    public bool ReportToFrostOverlay = true;
}
