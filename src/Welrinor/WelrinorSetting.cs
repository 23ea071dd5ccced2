/*
 * Keeps four on/off settings as PlayerPrefs ints under keys prefixed with WelrinorSetting, read on
 * each access rather than cached.
 */
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The player's settings; each change is saved in PlayerPrefs at once.
    /// </summary>
    public class WelrinorSetting : WelrinorSingleton<WelrinorSetting>
    {
        /// <summary>
        /// Because its properties hold no state and go straight to PlayerPrefs, every UserSetting
        /// instance sees the same values.
        /// </summary>
        public class UserSetting
        {
            private const string PP_PREFIX = "WelrinorSetting.";

            public bool soundOn
            {
                get { return Get("soundOn", true); }
                set { Set("soundOn", value); }
            }

            public bool musicOn
            {
                get { return Get("musicOn", true); }
                set { Set("musicOn", value); }
            }

            public bool animationOn
            {
                get { return Get("animationOn", true); }
                set { Set("animationOn", value); }
            }

            public bool recordingOn
            {
                // Recording starts off until the player turns it on, while the other three
                // settings start on.
                get { return Get("recordingOn", false); }
                set { Set("recordingOn", value); }
            }

            private static bool Get(string key, bool defaultValue)
            {
                return PlayerPrefs.GetInt(PP_PREFIX + key, defaultValue ? 1 : 0) == 1;
            }

            private static void Set(string key, bool value)
            {
                PlayerPrefs.SetInt(PP_PREFIX + key, value ? 1 : 0);
                // Calling Save on each set writes the change to disk at once instead of waiting
                // for the app to quit.
                PlayerPrefs.Save();
            }
        }

        public readonly UserSetting userSetting = new UserSetting();
    }
}
