// Stand-in for the Unbiased Time package: the wall clock at start plus the unscaled game time since, so the host's frames move it.
using System;
using UnityEngine;

public class UnbiasedTime : MonoBehaviour
{
    static UnbiasedTime instance;
    readonly DateTime startUtc = DateTime.UtcNow;
    readonly float startTime = Time.unscaledTime;

    public static UnbiasedTime Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UnbiasedTimeSingleton");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UnbiasedTime>();
            }
            return instance;
        }
    }

    // The clock starts when the instance is made; the loader calls this early so that happens at start.
    public void Initialize()
    {
    }

    public DateTime UtcNow() => startUtc.AddSeconds(Time.unscaledTime - startTime);

    public DateTime Now() => UtcNow().ToLocalTime();
}
