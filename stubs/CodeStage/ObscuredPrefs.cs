// Stand-in for CodeStage Anti-Cheat's ObscuredPrefs: stores plain values through PlayerPrefs (longs as text).
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>
        /// Values go to PlayerPrefs under the key as given, whereas the library's ObscuredPrefs
        /// encrypts both the key and the value.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
        public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key ?? "", defaultValue);
        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);

        public static long GetLong(string key, long defaultValue = 0)
        {
            return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : defaultValue;
        }

        public static void SetLong(string key, long value) => PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }
}
