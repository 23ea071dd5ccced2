using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

namespace Welrinor
{
    /// <summary>
    /// JSON helpers over Newtonsoft.Json, including values kept as JSON in ObscuredPrefs.
    /// </summary>
    public static class WelrinorJsonConvert
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>Reads the JSON stored under key; default(T) when nothing is stored.</summary>
        public static T DeserializeObscuredPrefs<T>(string key)
        {
            return DeserializeObscuredPrefs(key, default(T));
        }

        public static T DeserializeObscuredPrefs<T>(string key, T defaultValue)
        {
            if (!ObscuredPrefs.HasKey(key))
            {
                return defaultValue;
            }
            T value = DeserializeObject<T>(ObscuredPrefs.GetString(key));
            return value == null ? defaultValue : value;
        }
    }
}
