// Stand-in for LeanTween's LTBezierPath: cubic curves given four points each (start, end control, start control, end).
using UnityEngine;

public class LTBezierPath
{
    readonly Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
    }

    // The point at ratio (0..1) along the path, each curve taking an equal share.
    public Vector3 point(float ratio)
    {
        int curves = pts.Length / 4;
        float f = Mathf.Clamp01(ratio) * curves;
        int c = Mathf.Min((int)f, curves - 1);
        int i = c * 4;
        float t = f - c;
        float u = 1f - t;
        return pts[i] * (u * u * u) + pts[i + 2] * (3f * u * u * t) + pts[i + 1] * (3f * u * t * t) + pts[i + 3] * (t * t * t);
    }
}
