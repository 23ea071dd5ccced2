/*
 * Holds game-wide constants and builds localized player-facing text for notifications, sharing,
 * rating prompts and invites. The text helpers read strings from TextStrings by Google2u
 * localization row ids and cache the built arrays in static fields. CheckLanguage clears every
 * cache when the active language code differs from the last one seen, so each cached helper calls
 * it before touching its cache. The nested Welrinor.Constants classes group scene build indexes
 * and the event names, keys and values used for analytics. All state here is static, so one set of
 * caches is shared by every caller.
 */
using rowIds = Google2u.Localization.rowIds;
using Welrinor;
using Newtonsoft.Json;
using System.Linq;
using UnityEngine;
/// <summary>
/// great place for the achehment definition and configurations!
/// </summary>
public class Communicator
{
    /// <summary>
    /// Upper-case language code; nothing in this class compares against it, so callers decide how
    /// it is matched.
    /// </summary>
    public const string DEFAULT_CHINESE_CODE = "ZH-CN";
    public const string IOS_APP_ID = "0000000000";
    public const string MOGAS_IDENTITY = "us-east-1:00000000-0000-0000-0000-000000000000";

    public const string GAME_NAME = "Monster Pop";
    public const string WEBSITE_LINK = "monsterpop.example";
    public const string OOGA_LINK = "link.example/mp";
    /// <summary>
    /// Built at compile time by joining the scheme to WEBSITE_LINK, so editing WEBSITE_LINK changes
    /// this value too; as a const it is baked into callers when they are compiled.
    /// </summary>
    public const string WEBSITE_URI = "http://" + WEBSITE_LINK;
    public const string PACKAGE_NAME = "com.calvolin.MonsterPop";
    /// <summary>
    /// PACKAGE returns this for IsAmazon builds; it currently equals PACKAGE_NAME, so those builds
    /// and the default report the same package.
    /// </summary>
    public const string PACKAGE_NAME_AMAZON = "com.calvolin.MonsterPop";
    /// <summary>
    /// Returned by PACKAGE only when IsAmazonUnderground is true, which is checked before IsAmazon.
    /// </summary>
    public const string PACKAGE_NAME_UNDERGROUND = "com.calvolin.MonsterPop.underground";

    public const string BUNDLE_ID = "com.calvolin.MonsterPop";
    public const string IOS_URL_SCHEME = "monsterpop";


    /// <summary>
    /// Link appended to share text by GetSharingText; it is a property, so it is read on each call.
    /// </summary>
    private static string GAME_LINK { get { return OOGA_LINK; } }
    /// <summary>
    /// Chooses the package name for the running store build: the underground check comes first, so
    /// a build for which both IsAmazonUnderground and IsAmazon return true gets
    /// PACKAGE_NAME_UNDERGROUND, and any build passing neither gets PACKAGE_NAME.
    /// </summary>
    public static string PACKAGE
    {
        get
        {
            if (WelrinorLibSetting.IsAmazonUnderground())
            {
                return PACKAGE_NAME_UNDERGROUND;
            }
            else if (WelrinorLibSetting.IsAmazon())
            {
                return PACKAGE_NAME_AMAZON;
            }
            return PACKAGE_NAME;
        }
    }
    /// <summary>
    /// Folder roots to which callers append file names, so the trailing slash must stay.
    /// </summary>
    public const string CROSS_PROMO_FOLDER_PATH = @"https://data.example/monsterpop/crosspromo/";
    public const string LEVEL_CONFIG_FOLDER_PATH = @"https://data.example/monsterpop/gameconfig/";
    /// <summary>
    /// Same address as the CLOUD_PATH constant in AppVersionReader, which keeps its own copy
    /// instead of reading this one, so a change here does not reach that download.
    /// </summary>
    public const string APP_VERSION_CSV_DOWNLOAD_PATH = @"https://data.example/global/appversion.csv";

    /// <summary>
    /// Pool of file names for GetMyPromoPicPath; each is appended to SHARE_IMAGE_PATH, so entries
    /// must be bare names with no leading slash.
    /// </summary>
    static string[] myShareImagesName = new string[]
    {
        "1.png",
        "2.png",
        "3.png",
        "4.png",
        "5.png",
        "6.png",
        "7.png"
    };

    /// <summary>
    /// A static field, not a const, so its value can change at run time; nothing in this class
    /// reads it.
    /// </summary>
    public static bool HAS_TWO_AMAZON_APPS = false;
    /// <summary>
    /// Ratios are width divided by height: 800/600 gives about 1.333, just above MIN_ASPECT_RATIO
    /// 1.3, and 1920/1080 gives about 1.7778, which equals CANVAS_SCALOR_MAX_AR.
    /// </summary>
    public class SupportedAspectRatio
    {
        public const float MIN_ASPECT_RATIO = 1.3f; // 800x600 resolution, bcz we want to support iPad
        /// <summary>
        /// Upper end of the supported range; a 2.2 ratio is, for example, 2200 wide by 1000 high.
        /// </summary>
        public const float MAX_ASPECT_RATIO = 2.2f;
        /// <summary>
        /// The canvas-scaler pair is a narrower range than the supported one: 1.3333 and 1.7778 are
        /// 4:3 and 16:9, both inside 1.3 to 2.2.
        /// </summary>
        public const float CANVAS_SCALOR_MIN_AR = 1.3333f;
        public const float CANVAS_SCALOR_MAX_AR = 1.7778f;
    }

    /// <summary>
    /// Lazily built text arrays; null means either not built yet or cleared by CheckLanguage after
    /// a language change.
    /// </summary>
    static string[] missYouText;
    static string[] sharingText;
    static string[] rateMeText;
    static string[] inviteFacebook;
    /// <summary>
    /// Language code seen by the last CheckLanguage call; it starts null, so the first call clears
    /// caches that are already null, which changes nothing.
    /// </summary>
    static string lastLanguage;
    /// <summary>
    /// Base for promo image addresses, the landscape subfolder of the cross-promo folder;
    /// GetMyPromoPicPath appends a file name to it.
    /// </summary>
    const   string SHARE_IMAGE_PATH = @"https://data.example/monsterpop/crosspromo/landscape/";
    /// <summary>
    /// Uses the market: scheme with a publisher search rather than a web address, so it opens in
    /// the store app rather than a browser.
    /// </summary>
    public const string MY_GOOGLE_DEV_URL = "market://search?q=pub:CalvoLin";

    /// <summary>
    /// Nineteen short app names; nothing in this class reads the list, and it includes this game's
    /// own IOS_URL_SCHEME value.
    /// </summary>
    public static string[] MY_IOS_APPS = { "bubbleshooterwitch", "bubblebirdspop", "gummypop", "bubblefarmer", "frozenpop", "spacecatspop", "beachpop", "dreampop", "witchpop", "toyspop", "gummyland", "cookiecheescake", "slotsbluediamond", "monsterpop", "princesspop", "bloompop", "princessalice","catsland","castlepop"};

    /// <summary>
    /// Maps a boss type to its localized notification title by exact, case-sensitive match; for
    /// example "MINI_BOSS" gives the ID_NOTIFICATION_TITLE_BOSS_WACKY text, while "mini_boss", null
    /// or any unknown type falls to the default and gives an empty string. Its three cases mirror
    /// GetBossNotificationMsg, so a new boss type has to be added to both.
    /// </summary>
    public static string GetBossNotificationTitle(string BossType)
    {
        switch (BossType)
        {
            case "BIG_BOSS":
                return TextStrings.Get(rowIds.ID_NOTIFICATION_TITLE_BOSS_YETI);

            case "MINION_BOSS":
                return TextStrings.Get(rowIds.ID_NOTIFICATION_MINION);

            case "MINI_BOSS":
                return TextStrings.Get(rowIds.ID_NOTIFICATION_TITLE_BOSS_WACKY);

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Message counterpart of GetBossNotificationTitle with the same three keys and the same
    /// empty-string fallback, so a known type always yields both a title and a message.
    /// </summary>
    public static string GetBossNotificationMsg(string BossType)
    {
        switch (BossType)
        {
            case "BIG_BOSS":
                return TextStrings.Get(rowIds.ID_NOTIFICATION_YETI_MSG);

            case "MINION_BOSS":
                return TextStrings.Get(rowIds.ID_NOTIFICATION_MINION_MSG);

            case "MINI_BOSS":
                return TextStrings.Get(rowIds.ID_NOTIFICATION_MINI_MSG);

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Unlike the cached helpers below, these two read TextStrings on every call and store nothing,
    /// so they need no CheckLanguage.
    /// </summary>
    public static string GetNeverLandNotificationTitle()
    {
        return TextStrings.Get(rowIds.ID_NEVERLAND_TICKET_READY_TITLE);
    }

    public static string GetNeverLandNotificationMsg()
    {
        return TextStrings.Get(rowIds.ID_NEVERLAND_TICKET_MSG);
    }

    /// <summary>
    /// Appends the name chosen by pickRandom from myShareImagesName to SHARE_IMAGE_PATH; the result
    /// forms a full address only because the base path ends in a slash.
    /// </summary>
    public static string GetMyPromoPicPath()
    {
        return SHARE_IMAGE_PATH + myShareImagesName.pickRandom();
    }

    /// <summary>
    /// Invalidates every text cache at once when the language code has changed since the last call,
    /// so the next request to any helper rebuilds its array from TextStrings in the new language;
    /// for example after a switch from one code to another, all four arrays become null, not only
    /// the one being requested.
    /// </summary>
    private static void CheckLanguage()
    {
        if (lastLanguage != TextStrings.Instance.LanguageCode)
        {
            missYouText = null;
            sharingText = null;
            rateMeText = null;
            inviteFacebook = null;
        }

        // Recorded after the comparison, so the clearing above happens once per language change
        // rather than on every call.
        lastLanguage = TextStrings.Instance.LanguageCode;
    }

    /// <summary>
    /// Returns the cached array itself, not a copy, so every caller shares one instance; Shuffle is
    /// called on it each time with its return value ignored, and any reordering it makes is seen by
    /// all holders of that reference.
    /// </summary>
    public static string[] GetMissYouNotificationText()
    {
        CheckLanguage();

        // Ten entries, built once per language and reused until CheckLanguage clears them.
        if (missYouText == null)
        {
            missYouText = new string[] { TextStrings.Get(rowIds.ID_NOTI_MSG_1), TextStrings.Get(rowIds.ID_NOTI_MSG_2), TextStrings.Get(rowIds.ID_NOTI_MSG_3), TextStrings.Get(rowIds.ID_NOTI_MSG_4), TextStrings.Get(rowIds.ID_NOTI_MSG_5),
                                                TextStrings.Get(rowIds.ID_NOTI_MSG_6), TextStrings.Get(rowIds.ID_NOTI_MSG_7), TextStrings.Get(rowIds.ID_NOTI_MSG_8), TextStrings.Get(rowIds.ID_NOTI_MSG_9_NEW), TextStrings.Get(rowIds.ID_NOTI_MSG_10_NEW)};
        }

        missYouText.Shuffle();

        return missYouText;
    }

    /// <summary>
    /// Builds fifteen share lines once per language, each formatted with GAME_NAME through GetFmt,
    /// then returns one chosen by pickRandom; unlike GetMissYouNotificationText it hands out a
    /// single string, never the cached array.
    /// </summary>
    public static string GetSharingTextWithoutLink()
    {
        CheckLanguage();
        if (sharingText == null)
        {
            sharingText = new string[] {TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_1_NEW,GAME_NAME),TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_2,GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_3,GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_4,GAME_NAME)
                                                    , TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_5,GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_6,GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_7,GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_8,GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_9,GAME_NAME)
												, TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_10, GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_11_NEW, GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_12, GAME_NAME)
												, TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_13, GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_14, GAME_NAME), TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_15_NEW, GAME_NAME)};
        }

        return sharingText.pickRandom();
    }

    /// <summary>
    /// Joins the share line and GAME_LINK with one space character, giving text of the form "line
    /// link".
    /// </summary>
    public static string GetSharingText()
    {
        return GetSharingTextWithoutLink() + ' ' + GAME_LINK;
    }

    /// <summary>
    /// Seven localized rating prompts, cached per language; one is returned through pickRandom on
    /// each call.
    /// </summary>
    public static string RateMeDialog()
    {
        CheckLanguage();
        if (rateMeText == null)
        {
            rateMeText = new string[] { TextStrings.Get(rowIds.ID_RATE_TEXT_1), TextStrings.Get(rowIds.ID_RATE_TEXT_2), TextStrings.Get(rowIds.ID_RATE_TEXT_3)
                                    , TextStrings.Get(rowIds.ID_RATE_TEXT_4_NEW), TextStrings.Get(rowIds.ID_RATE_TEXT_5_NEW), TextStrings.Get(rowIds.ID_RATE_TEXT_6_NEW), TextStrings.Get(rowIds.ID_RATE_TEXT_7_NEW)};
        }
        return rateMeText.pickRandom();
    }

    /// <summary>
    /// Eight invite texts, cached per language; the eighth comes from the ID_PLAY_FRIENDS row
    /// rather than an invite-friends row.
    /// </summary>
    public static string FbInviteDialog()
    {
        CheckLanguage();

        if (inviteFacebook == null)
        {
            inviteFacebook = new string[] { TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_1_NEW), TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_2_NEW), TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_3_NEW),
                                     TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_4), TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_5), TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_6), TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_7_NEW), TextStrings.Get(rowIds.ID_PLAY_FRIENDS) };
        }

        return inviteFacebook.pickRandom();
    }


    /// <summary>
    /// Bare resource names with no folder or file extension, one per notification kind plus
    /// defaults for the small icon, sound and large icon.
    /// </summary>
    public class AndroidNotificationIcons
    {
        public const string CURRENCY_ICON = "currency";
        public const string LIFE_ICON = "life";
        public const string SPIN_WHEEL_ICON = "spinwheel";
        public const string PUFFY_ICON = "puffy";
        public const string BOSS_ICON = "boss";
        public const string MINI_BOSS_ICON = "miniboss";
        public const string MINION_ICON = "minion";
        public const string NEVERLAND_TICKET_ICON = "neverlandticket";
        public const string DEFAULT_SMALL_ICON = "notify_icon_small";
        public const string DEFAULT_SOUND = "notif_local";
        public const string DEFAULT_ICON = "gameicon";
    }

}

namespace Welrinor {
    /// <summary>
    /// Only Levels carries behavior; every other nested class holds string or integer names for
    /// analytics.
    /// </summary>
    public class Constants
    {
        // scene name
        public class Levels
        {
            //the predefined values for scene build index
            public const int PRELOADER = 0;
            /// <summary>
            /// These must equal each scene's index in the build settings, since the checks below
            /// compare them with SceneManager build indexes.
            /// </summary>
            public const int UILOADER = 1;
            public const int MENU = 2;
            public const int MAP = 3;
            public const int GAME = 4;

            /// <summary>
            /// True when the active scene's build index equals MenuScene(), currently 2; it goes
            /// through MenuScene rather than MENU, so a change to MenuScene also changes IsMenu.
            /// </summary>
            public static bool IsMenu()
            {
                return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == MenuScene();
            }

            /// <summary>
            /// IsMap and IsGame look only at the active scene, so another scene loaded alongside it
            /// does not count.
            /// </summary>
            public static bool IsMap()
            {
                return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == MAP;
            }

            public static bool IsGame()
            {
                return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == GAME;
            }

            public static int MenuScene()
            {
                return MENU;
            }
        }

        /// <summary>
        /// Names and parameter keys sent to Firebase analytics; event names and keys are lowercase
        /// with underscores, while the values are PascalCase strings.
        /// </summary>
        public class Firebase
        {
            public class VirtualCurrencyNames
            {
                // Basic Gems                
                public const string GEMS = "Gems";

                // The name of the Spin Wheel Tickets. Used for the Analytics IAP
                public const string SPIN_WHEEL = "SpinWheel";

                // The name of the boosts. Used for the Analytics IAP.                
                public const string BOOST_PRE = "Boost_";
            }

            // Used to track which parts of the UI the player looks at as well as the parts they click on.
            public class ViewedCategoryValues
            {
                public const string ADMIN_GIFT = "AdminGift";
                public const string FIREBASE_CHURN_GIFT = "FirebaseChurnGift";
                public const string BUTTON = "Button";
                public const string MAP_BUTTON = "MapButton";
                public const string TOURNEY_BUTTON = "TourneyButton";
                public const string WELRINOR_CROSS = "WelrinorCross";
                public const string NOTIFICATION = "Notification";
                public const string CLOUD_ERROR = "CloudError";
                public const string LAMBDA_ERROR = "LambdaError";
                // virtual categories. Prefix to follow with - use these most of the time
                // Please append the extra information after. Usefull for filtering        
                public const string UNITY_PRE = "Unity_";
                /// <summary>
                /// Prefixed forms of CLOUD_ERROR and LAMBDA_ERROR ending in an underscore, so
                /// appending a path yields CloudError_ or LambdaError_ followed by that path.
                /// </summary>
                public const string CLOUD_ERROR_PRE = "CloudError_";
                public const string LAMBDA_ERROR_PRE = "LambdaError_";
            }

            // Contextual util for ViewedScreen, ViewedCategory, ViewedName
            public class ViewedNameValues
            {
                public const string REWARDED_VIDEO = "RewardedVideo"; // Button.RewardedVideo.Play
                public const string LOCAL_GIFT = "LocalGift";
                public const string SPIN_WHEEL = "SpinWheel";
                public const string QUEST = "Quest";
                public const string IN_APP_PRODUCT = "InAppProduct";
                public const string THEME = "Theme";
                public const string SALE = "Sale";
                public const string WHATS_NEXT = "WhatsNext";
                public const string ADD_FRIEND = "AddFriend";
                public const string MAP_CROSS_PROMO = "MapCrossPromo";
                public const string GAME_CROSS_PROMO = "GameCrossPromo";
                public const string MAP_TOURNEY = "MapTourney";
                public const string TOURNEY_GLOBAL = "TourneyGlobal";
                public const string TOURNEY_COUNTRY = "TourneyCountry";
                public const string TOURNEY_LEAGUE = "TourneyLeague";
                public const string TOURNEY_PREMIUM = "TourneyPremium";
                public const string TOURNEY_PROFILE = "TourneyProfile";
            }

            // Contextual util for ContentCategory
            public class ContentCategoryValues
            {
                public const string BOOST_PACK_SIZE = "BoostPackSize";
                public const string THEME_CHARACTER = "ThemeCharacter";
                public const string GEMS_ADDED = "GemsAdded";
                public const string BOOST_ADDED = "BoostAdded";
            }

            // The properties of Firebase User
            public class UserProperties
            {
                /// <summary>
                /// Property names are sent as these exact strings, so a report filtered on one must
                /// use the value, not the constant's identifier.
                /// </summary>
                public const string ADVERTISTING_ID = "adv_id";
                public const string DEVICE_ID = "device_id";
                public const string MOGAS_ID = "mogas_id";
                public const string GAME_SERVICE_ID = "game_service_id";
                public const string FB_ID = "fb_id";
                public const string GAME_LANGUAGE = "game_language";
                public const string SCREEN_RESOLUTION = "screen_resolution";
                public const string ASPECT_RATIO = "aspect_ratio";
                public const string WELRINOR_ADS_PROFILER_ON = "welrinor_ads_profiler_on";
                public const string APP_VERSION = "app_version";
                public const string BUILD_TIME = "build_time";
                public const string BUILD_VERSION = "build_version";
            }

            // The properties of Firebase HIT event
            public class HitProperties
            {
                /// <summary>
                /// Keys for the HIT event; SESSION_COUNT's value is session_num, so reports list it
                /// under that name.
                /// </summary>
                public const string SESSION_COUNT = "session_num";
                public const string LEVEL_CONFIG_VERSION = "level_config_version";
                public const string LEVEL_NUM = "level_num";
                public const string GEMS_COUNT = "gems_count";
            }

            /// <summary>
            /// Each nested class pairs one EVENT_NAME, or an added and a spent name, with the
            /// parameter keys sent alongside it, and some add the allowed values for one key.
            /// </summary>
            public class Events
            {
                public class Notifications
                {
                    public const string EVENT_NAME = "notifications";

                    public const string TITLE_KEY = "title";
                    public const string DESCRIPTION_KEY = "description";
                }

                public class Purchase
                {
                    public const string EVENT_NAME = "purchase";

                    public const string SKU_KEY = "sku";
                    public const string TIER_KEY = "tier";
                    public const string TRANSACTION_ID_KEY = "transaction_id";
                    public const string ERROR_KEY = "error";
                    public const string PURCHASE_OBJ_KEY = "purchase_obj";
                    public const string ACTION_KEY = "action";

                    /// <summary>
                    /// Values for ACTION_KEY, covering the stages from Start through Finished or
                    /// Cancelled and the three verification outcomes.
                    /// </summary>
                    public class PurchaseActionValues
                    {
                        public const string START = "Start";
                        public const string FINISHED = "Finished";
                        public const string CANCELLED = "Cancelled";
                        public const string VERIFYING = "Verifying";
                        public const string VERIFY_PASS = "VerificationPass";                        
                        public const string VERIFY_FAIL = "VerificationFail";
                        public const string VERIFY_ERROR = "VerificationError";
                    }

                }

                public class LevelMonitor
                {
                    public const string EVENT_NAME = "level_monitor";

                    public const string LEVEL_KEY = "level";
                    public const string BALLS_KEY = "balls";
                    public const string SCORE_KEY = "score";
                    public const string RESULT_KEY = "result";

                    /// <summary>
                    /// Values for RESULT_KEY in level_monitor events.
                    /// </summary>
                    public class ResultValues
                    {
                        public const string WIN = "Win";
                        public const string LOSE = "Lose";
                        public const string LEVEL_UP = "LevelUp";
                    }
                }

                public class Theme
                {
                    /// <summary>
                    /// Theme selections are reported under the event name character with the chosen
                    /// name under NAME_KEY.
                    /// </summary>
                    public const string EVENT_NAME = "character";

                    public const string NAME_KEY = "name";
                }

                public class Boost
                {
                    /// <summary>
                    /// Boost and Currency use separate event names for gains and spends but share
                    /// the source and quantity key strings.
                    /// </summary>
                    public const string ADDED_EVENT_NAME = "boost_added";
                    public const string SPEND_EVENT_NAME = "boost_spend";

                    public const string BOOST_KEY = "boost";
                    public const string SOURCE_KEY = "source";
                    public const string QUANTITY_KEY = "quantity";
                }

                public class Currency
                {
                    public const string ADDED_EVENT_NAME = "currency_added";
                    public const string SPEND_EVENT_NAME = "currency_spend";

                    public const string SOURCE_KEY = "source";
                    public const string QUANTITY_KEY = "quantity";
                }

                public class Login
                {
                    public const string EVENT_NAME = "login";

                    public const string PLATFORM_KEY = "platform";

                    /// <summary>
                    /// Values for PLATFORM_KEY; they match the strings in Analytics.Login.
                    /// </summary>
                    public class PlatformValues
                    {
                        public const string DEFAULT = "Default";
                        public const string FACEBOOK = "Facebook";
                        public const string TWITTER = "Twitter";
                        public const string GAME_CENTER = "GameCenter";
                        public const string GOOGLE = "Google";
                    }
                }

                /// <summary>
                /// CloudAPI and Lambda use identical key strings and differ only in their event
                /// names.
                /// </summary>
                public class CloudAPI
                {
                    public const string EVENT_NAME = "cloud_api";

                    public const string PATH_KEY = "path";
                    public const string ERROR_KEY = "error";
                    public const string REQUEST_KEY = "request";
                }

                public class Lambda
                {
                    public const string EVENT_NAME = "lambda";

                    public const string PATH_KEY = "path";
                    public const string ERROR_KEY = "error";
                    public const string REQUEST_KEY = "request";
                }

                public class SystemInfo
                {
                    public const string EVENT_NAME = "system_info";

                    public const string WIDTH_KEY = "width";
                    public const string HEIGHT_KEY = "height";
                    public const string ASPECT_RATIO_KEY = "aspect_ratio";
                    public const string SYSTEM_LANGUAGE_KEY = "system_language";
                    public const string OPERATING_SYSTEM_KEY = "operating_system";
                    public const string DEVICE_MODEL_KEY = "device_model";
                    public const string DEVICE_NAME_KEY = "device_name";
                    public const string DEVICE_TYPE_KEY = "device_type";
                }

                public class UnityErrors
                {
                    public const string EVENT_NAME = "errors"; // Please maintain the c# -> js -> dc pipeline

                    public const string LOG_TYPE_KEY = "log_type";
                    public const string ERROR_KEY = "error";
                    public const string STACK_TRACE_KEY = "stack_trace";
                    public const string SCREEN_KEY = "screen";
                }

                public class AdminGift
                {
                    public const string EVENT_NAME = "admin_gift";

                    public const string GIFT_ID = "gift_id";
                    public const string GIFT_MESSAGE = "gift_message";
                }
            }
        }

        /// <summary>
        /// Category, action and label strings plus numbered custom dimensions, kept apart from the
        /// Firebase names above.
        /// </summary>
        public class Analytics
        {
            public class PurchaseSource
            {
                public const string BUY_DIALOG = "BuyDialog";
                public const string IN_APP_BUTTON = "InAppButton";
                public const string MAP_AD_POPUP = "MapAdPopup";
                /// <summary>
                /// The dotted form marks the sale variant of MAP_AD_POPUP.
                /// </summary>
                public const string MAP_AD_POPUP_SALE = "MapAdPopup.Sale";
                public const string LEVELUP_BUTTON = "LevelUpButton";
                public const string SHOP = "Shop";
                public const string CONTINUE = "Continue";
                public const string BOOST = "Boost";
                public const string LIFE = "Life";
                public const string SALE_BUTTON = "SaleButton";
                public const string SPIN_WHEEL = "SpinWheel";
                public const string NEVERLAND = "Neverland";
            }

            public class Notifications
            {
                public const string CATEGORY = "Notifications";
            }

            public class Ads
            {
                public const string CATEGORY = "Ads";

                public const string INTERSTITIAL = "Interstitial";
                public const string VIDEO = "Video";

                public const string MAP_BUTTON = "MapButton";
            }

            public class Currency
            {
                public const string GEMS = "Gems";
                public const string BOOST = "Boost";

                public const string ADD = "Added";
                public const string SPEND = "Spend";
            }

            public class Social
            {
                public const string SHARED = "Shared";
                public const string VIDEO = "Buy";
                public const string PHOTO = "Gifted";
                public const string GIFT = "Spend";
            }

            /// <summary>
            /// Numbered dimension slots; the numbers do not follow declaration order, for example
            /// LEVEL_NUM is 8 and LEVEL_CONFIG_VERSION is 10, and 11 is not assigned here, so look
            /// them up by name.
            /// </summary>
            public class CustomDimensions
            {
                public const int ADVERTISTING_ID = 1;
                public const int DEVICE_ID = 2;
                public const int MOGAS_ID = 3;
                public const int GAME_SERVICE_ID = 4;
                public const int FB_ID = 5;
                public const int GAME_LANGUAGE = 6;
                public const int SESSION_COUNT = 7;
                public const int LEVEL_CONFIG_VERSION = 10;
                public const int LEVEL_NUM = 8;
                public const int GEMS_COUNT = 9;
                public const int COLOR_BLIND_TYPE = 12;
            }
            /// <summary>
            /// Same values as Firebase.Events.Login.PlatformValues, with a CATEGORY added.
            /// </summary>
            public class Login
            {
                public const string CATEGORY = "Login";

                public const string DEFAULT = "Default";
                public const string FACEBOOK = "Facebook";
                public const string TWITTER = "Twitter";
                public const string GAME_CENTER = "GameCenter";
                public const string GOOGLE = "Google";
            }

            public class Buttons
            {
                public const string CATEGORY = "Button";

                public const string RATE_ME = "Rate Me";
                public const string PLUS_ONE = "PlusOne";
                public const string FB_LOGIN = "FacebookLogin";
                public const string GUEST_LOGIN = "GuestLogin";
                public const string BUY_DIALOG = "BuyDialog";
                public const string THEME_CHARACTER_SELECTED = "ThemeCharacterSelected";
                public const string THEME_DRAGON_SELECTED = "ThemeDragonSelected";
                public const string CROSSPROMO = "WelrinorCrossPromo";
                public const string MAP_CROSSPROMO_BUTTON = "MapCrossPromo";
                public const string GAME_CROSSPROMO_BUTTON = "GameCrossPromo"; //game cross promo

            }

            /// <summary>
            /// Labels equal the matching ViewedNameValues strings; LEAGUE and TOURNEY_LEAGUE, for
            /// example, are both TourneyLeague.
            /// </summary>
            public class TournamentsButtons
            {
                public const string CATEGORY = "TourneyButton";

                public const string LEAGUE = "TourneyLeague";
                public const string PREMIUM = "TourneyPremium";
                public const string GLOBAL = "TourneyGlobal";
                public const string COUNTRY = "TourneyCountry";
                public const string PROFILE = "TourneyProfile";
            }

            public class MapButtons
            {
                /// <summary>
                /// A single action name shared by every map button label below.
                /// </summary>
                public const string ACTION = "MapButtonClicked";

                public const string MAP_QUEST_BUTTON = "MapQuest";
                public const string MAP_STAR_BUTTON = "MapStar";
                public const string MAP_THEME_BUTTON = "MapTheme";
                public const string MAP_THEME_STAR_BUTTON = "MapThemeStar";
                public const string MAP_NEVERLAND_BUTTON = "MapNeverland";
                public const string MAP_WHATSNEXT_BUTTON = "MapWhatsNext";
                public const string MAP_ADDFRIEND_BUTTON = "MapAddFriend";
                /// <summary>
                /// Unlike its neighbors, this value has no Map prefix; it is just Tourney.
                /// </summary>
                public const string MAP_TOURNEY_BUTTON = "Tourney";
                public const string MAP_SPINWHEEL_BUTTON = "MapSpinWheel";
                public const string MAP_LOCALGIFT_BUTTON = "MapLocalGift";
                public const string MAP_INAPPPRODUCT_BUTTON = "MapInAppProduct";
                public const string MAP_SALE_BUTTON = "MapSale";
                public const string MAP_REWARDEDVIDEO_BUTTON = "MapRewardedVideo";
            }

            public class ColorBlind
            {
                public const string CATEGORY = "ColorBlind";

                public const string OPEN = "Open";
                public const string CLOSE = "Close";
            }
        }
    }
}
