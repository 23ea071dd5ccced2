using System;
using System.Globalization;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Timed events kept by key: ResetRegisterEventHours makes an event ready again after the given
    /// hours; the ready time is saved, so it holds across starts. Time comes from UnbiasedTime.
    /// </summary>
    public class WelrinorEventManager : WelrinorSingleton<WelrinorEventManager>
    {
        private const string PP_PREFIX = "WelrinorEventManager.";

        /// <summary>
        /// An event never registered counts as ready when readyIfUnregistered is true (the default).
        /// </summary>
        public bool IsReady(string key, bool readyIfUnregistered = true)
        {
            DateTime? readyTime = GetReadyTime(key);
            if (readyTime == null)
            {
                return readyIfUnregistered;
            }
            return UnbiasedTime.Instance.UtcNow() >= readyTime.Value;
        }

        public void ResetRegisterEventHours(string key, int hours)
        {
            RegisterEvent(key, UnbiasedTime.Instance.UtcNow().AddHours(hours));
        }

        public void RegisterEvent(string key, DateTime readyTimeUtc)
        {
            PlayerPrefs.SetString(PP_PREFIX + key, readyTimeUtc.Ticks.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }

        /// <summary>Time until the event is ready; zero when it is ready or not registered.</summary>
        public TimeSpan GetTimeRemaining(string key)
        {
            DateTime? readyTime = GetReadyTime(key);
            if (readyTime == null)
            {
                return TimeSpan.Zero;
            }
            TimeSpan remaining = readyTime.Value - UnbiasedTime.Instance.UtcNow();
            return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
        }

        private static DateTime? GetReadyTime(string key)
        {
            long ticks;
            if (long.TryParse(PlayerPrefs.GetString(PP_PREFIX + key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
            {
                return new DateTime(ticks, DateTimeKind.Utc);
            }
            return null;
        }
    }
}
