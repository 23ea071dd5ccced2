using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object along a path of points at an even pace over a given time.
/// </summary>
public class _TweenPosition : MonoBehaviour
{
    private List<Vector3> path;
    private bool local;
    private float duration;
    private float elapsed;
    private Action onComplete;

    /// <summary>
    /// Starts a move through the points (local positions when local is set, else world positions)
    /// taking duration seconds; onComplete runs at the end. Advances only while enabled.
    /// </summary>
    public void Tween(List<Vector3> points, bool local, float duration, Action onComplete)
    {
        path = points;
        this.local = local;
        this.duration = duration;
        this.onComplete = onComplete;
        elapsed = 0f;
    }

    private void Update()
    {
        if (path == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Place(t);
        if (t >= 1f)
        {
            Action done = onComplete;
            path = null;
            onComplete = null;
            if (done != null)
            {
                done();
            }
        }
    }

    private void Place(float t)
    {
        Vector3 point = path[path.Count - 1];
        if (path.Count > 1)
        {
            float along = t * (path.Count - 1);
            int i = Mathf.Min((int)along, path.Count - 2);
            point = Vector3.Lerp(path[i], path[i + 1], along - i);
        }
        if (local)
        {
            transform.localPosition = point;
        }
        else
        {
            transform.position = point;
        }
    }
}
