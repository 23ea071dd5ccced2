using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object to each queued target in turn, each over its own time.
/// </summary>
public class MovingQueue : MonoBehaviour
{
    private class Move
    {
        public Vector3 Target;
        public float Time;
        public bool Local;
    }

    private readonly Queue<Move> moves = new Queue<Move>();
    private Move current;
    private Vector3 from;
    private float elapsed;

    /// <summary>Queues a move to a world position.</summary>
    public void moveTo(Vector3 position, float time)
    {
        moves.Enqueue(new Move { Target = position, Time = time, Local = false });
    }

    /// <summary>Queues a move to a position in the parent's space.</summary>
    public void moveToLocal(Vector3 position, float time)
    {
        moves.Enqueue(new Move { Target = position, Time = time, Local = true });
    }

    void Update()
    {
        if (current == null)
        {
            if (moves.Count == 0)
            {
                return;
            }
            current = moves.Dequeue();
            from = current.Local ? transform.localPosition : transform.position;
            elapsed = 0;
        }
        elapsed += Time.deltaTime;
        float t = current.Time > 0 ? Mathf.Clamp01(elapsed / current.Time) : 1;
        Vector3 position = Vector3.Lerp(from, current.Target, t);
        if (current.Local)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
        if (t >= 1)
        {
            current = null;
        }
    }
}
