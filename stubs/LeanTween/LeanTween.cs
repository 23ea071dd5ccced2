// Stand-in for the LeanTween package: a hidden runner object advances every tween over the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static int lastId;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    // Made on first use and kept across scene loads; a world reset destroys it and the next use makes a new one.
    static LeanTween Runner
    {
        get
        {
            if (runner == null)
            {
                GameObject go = new GameObject("~LeanTween");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<LeanTween>();
            }
            return runner;
        }
    }

    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.done)
            {
                continue;
            }
            if (tween.gameObject == null)
            {
                tween.done = true;
                continue;
            }
            tween.Tick(tween.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
        tweens.RemoveAll(t => t.done);
    }

    static LTDescr Add(GameObject go, float time)
    {
        LTDescr tween = new LTDescr(++lastId, go, time);
        // The list here has no cap, whereas LeanTween uses a fixed pool of 400 tweens by default
        // and reports an error when the pool is full.
        Runner.tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject go)
    {
        if (runner != null)
        {
            runner.tweens.ForEach(t => t.done |= t.gameObject == go);
        }
    }

    public static void cancel(int id)
    {
        if (runner != null)
        {
            runner.tweens.ForEach(t => t.done |= t.id == id);
        }
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return delayedCall(Runner.gameObject, delayTime, callback);
    }

    public static LTDescr delayedCall(GameObject go, float delayTime, Action callback)
    {
        return Add(go, delayTime).setOnComplete(callback);
    }

    public static LTDescr value(float from, float to, float time)
    {
        return value(Runner.gameObject, from, to, time);
    }

    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        LTDescr tween = Add(go, time);
        tween.apply = r => tween.onUpdate?.Invoke(from + (to - from) * r);
        return tween;
    }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(go, from, to, time).setOnUpdate(callOnUpdate);
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = Vector3.zero;
        LTDescr tween = Add(go, time);
        tween.begin = () => from = t.position;
        tween.apply = r => t.position = from + (to - from) * r;
        return tween;
    }

    public static LTDescr move(GameObject go, LTBezierPath path, float time)
    {
        Transform t = go.transform;
        LTDescr tween = Add(go, time);
        tween.apply = r => t.position = path.point(r);
        return tween;
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = Vector3.zero;
        LTDescr tween = Add(go, time);
        tween.begin = () => from = t.localPosition;
        tween.apply = r => t.localPosition = from + (to - from) * r;
        return tween;
    }
}
