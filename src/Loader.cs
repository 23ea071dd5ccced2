/*
 * Runs the boot sequence from a loader object that survives scene loads until it destroys itself.
 * Awake initializes the core singletons and logging, and Start loads level data and starts
 * StartGameCoroutine. The coroutine loads the UI loader scene and then calls LoadData to
 * initialize the remaining services, followed by LoginManager. Next it loads the menu scene and
 * keeps its HomeCanvas hidden while the progress slider finishes. Along the way the slider steps
 * through 20, 50, 75, 98 and 100, each with a localized message. At the end the slider is removed,
 * the home canvas is shown, and the loader destroys its own object.
 */
using System.Collections;
using Welrinor;
using Welrinor.Mogas;
using Welrinor.Mogas.API;
using WelrinorFire;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

public class Loader : MonoBehaviour
{
    [SerializeField] private GameObject firstLaunchCanvas;
    public bool fresh;
    public WelrinorLog.LoggingLevel logging;

    public Slider LoadingSlider;
    public WelrinorText Text;
    public BWEffect shader;
    public GameObject loadingBubbles;
    public bool forceAddDelay = true;
    public bool LoadingTextToggle = true;

    /// <summary>
    /// Tweens the slider from its current value to _value over 0.1 s. The null check inside is
    /// there because the slider object is destroyed at the end of the sequence.
    /// </summary>
    private void IncreaseLoadingSlider(int _value, string _msg)
    {
        LeanTween.value(gameObject, (float val) =>
            {
                if (LoadingSlider != null)
                {
                    LoadingSlider.value = val;
                }
            }
            , LoadingSlider.value, _value, 0.1f);

        // With the toggle off, the text object is destroyed instead of updated. Unity's null check
        // then makes later calls skip it.
        if (LoadingTextToggle)
        {
            if (Text != null)
                Text.Set(_msg);
        }
        else if (Text != null)
        {
            Destroy(Text.gameObject);
        }
    }

    private bool IsFreshUser
    {
        get {
            return false;
        }
    }

    /// <summary>
    /// Maps ERROR to Error, WARNING to Warning, and every other level to Log. Awake limits stack
    /// traces for that log type to script frames.
    /// </summary>
    private UnityEngine.LogType GetUnityLogType()
    {
        if (logging == WelrinorLog.LoggingLevel.ERROR) return LogType.Error;
        if (logging == WelrinorLog.LoggingLevel.WARNING) return LogType.Warning;
        return LogType.Log;
    }


    /// <summary>
    /// Sets up the base singletons before Start runs. WelrinorSceneManager is initialized here because
    /// StartGameCoroutine relies on it.
    /// </summary>
    private void Awake()
    {
        if (shader != null)
        {
            // This start intensity is tweened down to 0 over 1.5 s in StartGameCoroutine.
            shader.intensity = 1.02f;
        }
        if (!LoadingTextToggle)
        {
            Destroy(Text.gameObject);
        }
        Input.multiTouchEnabled = false;
        // Keeps the loader alive through the scene loads it starts. StartGameCoroutine destroys it
        // as its final step.
        DontDestroyOnLoad(gameObject);
        Application.SetStackTraceLogType(GetUnityLogType(), StackTraceLogType.ScriptOnly);
        WelrinorLog.SetLoggingLevel(logging);
        UnbiasedTime.Instance.Initialize();
        WelrinorUpdateManager.Instance.Initialize();
        LocalAnalytics.Instance.Initialize();
        WelrinorSetting.Instance.Initialize();
        WelrinorTween.Instance.Initialize();
        WelrinorEventManager.Instance.Initialize();
        WelrinorIdentifiers.Instance.Initialize();
        WelrinorGoogleAnalytics.Instance.Initialize();

        PlayGiftManager.Instance.Initialize();

        FacebookManager.Instance.Initialize();

        WelrinorSceneManager.Instance.Initialize();
        WelrinorMainThreadDispatcher.Instance.Initialize();

        WelrinorUILib.GetMyLerpResolution();//call once to set it up


        if (IsFreshUser)
        {
            firstLaunchCanvas.SetActive(true);
        }
    }

    public bool IsNewInstallation
    {
        get { return LocalAnalytics.Instance.IsNewFreshUser(100); }
    }

    private void Start()
    {
        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;


        LevelsConfigDownloader.Instance.Initialize();

        GlobalData.LoadLevelData();

        StartCoroutine(StartGameCoroutine());
    }

    /// <summary>
    /// Called from StartGameCoroutine only after the UI loader scene has finished loading. These
    /// services are initialized in exactly the order listed, and LoginManager is initialized after
    /// all of them.
    /// </summary>
    private void LoadData()
    {
        Mogas.Instance.Initialize("YOUR_COGNITO_IDENTITY_POOL_ID", logging == WelrinorLog.LoggingLevel.ALL);

        WebCacher.Instance.Initialize();

        InMemoryMap.Instance.Initialize();

        DownloadImage.Instance.Initialize();

        TwitterManager.Instance.Initialize();

        AppsFlyerTrackerCallbacks.Instance.Initialize();

        MogasAPI.Instance.Initialize();

        GameServiceManager.Instance.Initialize();

        ScoreManager.Instance.Initialize();

        AppVersionReader.Instance.Initialize();

        LocalNotifications.Instance.Initialize();


        BillingManager.Instance.Initialize();
        ItemManager.Instance.Initialize();

        UnlockManager.Instance.Initialize();

        BoostManager.Instance.Initialize();
        SaleManager.Instance.Initialize();

        BubbleThemeManager.Instance.Initialize();
        AdminGiftChecker.Instance.Initialize();

        WelrinorSocialRewarder.Instance.Initialize();
        WelrinorQuestManager.Instance.Initialize();
        WelrinorMapAchievementManager.Instance.Initialize();

        AppInstallChecker.Instance.Initialize();

        ImmersiveMode.Instance.EnableImmersiveMode();

        LevelUpMonitor.Instance.Initialize();

        GiftSharingManager.Instance.Initialize();

        AdvManager.Instance.Initialize();

        WelrinorLoginReporter.Instance.Initialize();

        ViewPortRectManager.Instance.Initialize();

        WelrinorFireInitializer.Instance.Initialize();

        GoalManager.Instance.Initialize();

        WelrinorSkillProfiler.Instance.Initialize();
    }

    private IEnumerator StartGameCoroutine()
    {
        WelrinorLoading.Instance.Show();

        IncreaseLoadingSlider(20, TextStrings.Get(Google2u.Localization.rowIds.ID_LOADING_TEXT1));


        if (shader != null)
        {            
            // Fades the effect from its start intensity down to 0 over 1.5 s, alongside the
            // loading steps.
            LeanTween.value(shader.intensity, 0f, 1.5f).setOnUpdate((float intensity)=>{
                shader.intensity = intensity;
            });
        }


        var loader = WelrinorSceneManager.LoadSceneAsync(Constants.Levels.UILOADER);

        // Holds every later step until the UI loader scene load has completed.
        yield return new WaitUntil(() => loader.isDone);

        IncreaseLoadingSlider(50, TextStrings.Get(Google2u.Localization.rowIds.ID_LOADING_TEXT2));

        LoadData();

        LoginManager.Instance.Initialize();

        yield return new WaitForSeconds(0.5f);

        IncreaseLoadingSlider(75, TextStrings.Get(Google2u.Localization.rowIds.ID_LOADING_TEXT3));

        // Adds one more second of loading screen when forceAddDelay is set or LocalAnalytics
        // reports a new user.
        if (forceAddDelay || LocalAnalytics.Instance.IsNewFreshUser(100))
        {
            yield return new WaitForSeconds(1f);
        }

        var homeLoader = WelrinorSceneManager.LoadSceneAsync(Constants.Levels.MenuScene());

        yield return new WaitUntil(() => homeLoader.isDone);

        IncreaseLoadingSlider(98, TextStrings.Get(Google2u.Localization.rowIds.ID_LOADING_TEXT4));

        // Takes the HomeCanvas from the menu scene just loaded and hides it until the slider has
        // reached 100.
        HomeCanvas home = FindObjectOfType<HomeCanvas>();
        home.gameObject.SetActive(false);
        

        yield return new WaitForSeconds(0.2f);

        IncreaseLoadingSlider(100, TextStrings.Get(Google2u.Localization.rowIds.ID_LOADING_TEXT4));

        WelrinorLoading.Instance.Hide();
        loadingBubbles.SetActive(true);
        this.LoadingSlider.gameObject.SetActive(false);
        Destroy(this.LoadingSlider.gameObject);

        home.gameObject.SetActive(true);
        // Waits one frame after showing the home canvas. Destroying this object then ends the
        // coroutine along with the loader.
        yield return null;

        Destroy(gameObject);
    }
}
