/*
 * Drives the tournament popup's six tabs, each tied to a horizontal scroll snap position from 0 to
 * 1 in steps of 0.2. Each LateUpdate reads mouse or first-touch drags; a horizontal swipe steps
 * one tab left or right, updates the tab UI and tells TourneyPopup which tab opened.
 * SetUIAccordingToTab moves the button highlight, sets the snap target, swaps the button sprites
 * and switches between the premium and normal theme. The scroll rect is then eased toward the snap
 * target every frame. When the tournament ends, the info texts give way to a reward notice that
 * later theme switches keep.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Welrinor.Mogas.API;

public class TourneyUITransitions : MonoBehaviour
{
    /// <summary>
    /// The order here matches the snap positions: the enum index × 0.2, so Profile is 0 and
    /// LastSeason is 1.
    /// </summary>
    public enum Tab
    {
        Profile,
        League,
        Global,
        Country,
        Premium,
        LastSeason,
    }

    #region Public Vars
    public Image PopupBG;
    public Image HeaderBG;
    public Image Engrave;
    public GameObject NormalFlakes;
    public GameObject PremiumFlakes;
    public GameObject NormalTextInfo;
    public GameObject PremiumTextInfo;
    public GameObject RewardTextInfo;

    public GameObject PremiumHeaderText;
    public GameObject NormalHeaderText;

    public Sprite PopupNormalBg;
    public Sprite PopupPremiumBg;
    public Sprite HeaderNormalBg;
    public Sprite HeaderPremiumBg;
    public Sprite EngraveNormalBg;
    public Sprite EngravePremium;

    [Space]
    [Header("Tab Position")]
    public Vector3 ProfileTabPosition;
    public Vector3 LeagueTabPosition;
    public Vector3 GlobalTabPosition;
    public Vector3 CountryTabPosition;
    public Vector3 PremiumTabPosition;
    public Vector3 LastSeasonTabPosition;

    [Space]
    [Header("Button Transform")]
    public Transform ProfileB;
    public Transform LeagueB;
    public Transform GlobalB;
    public Transform CountryB;
    public Transform PremiumB;
    public Transform LastSeasonB;

    public Image ProfileButton;
    public Image LeagueButton;
    public Image GlobalButton;
    public Image CountryButton;
    public Image PremiumButton;
    public Image LastSeasonButton;

    public Sprite SquareNormal;
    public Sprite SquarePressed;
    public Sprite RoundNormal;
    public Sprite RoundPressed;

    [Space]
    public float TransitionTime;

    [Space]
    public MovingQueue TabMovingQ;

    [Space]
    public MovingQueue ButtonHighlightMovingQ;

    public GameObject ScrollableContent;
    public ScrollRect ScrollRectToSnap;
    /// <summary>
    /// This is the target normalized horizontal scroll position that LateUpdate eases toward. The
    /// tab methods only write 0, 0.2, 0.4, 0.6, 0.8 or 1.
    /// </summary>
    float SnapPosition;          

    /// <summary>
    /// This is set once a drag has changed the tab, so one drag moves at most one tab. SwipeCheck
    /// clears it whenever no drag is in progress.
    /// </summary>
    bool IsPanelChanged = false;
    bool OverScrollRect = false;

    // Touch Control
    private bool SwipeLeft;
    private bool SwipeRight;
    /// <summary>
    /// A drag must be longer than this many screen pixels before it counts as a swipe.
    /// </summary>
    public float SwipeThreshold = 10f;
    private Vector2 TouchPosition = Vector2.zero;

    private Vector2 StartTouch, SwipeDelta;
    private bool IsDragging = false;
    public float SwipeStartThreshold;
    #endregion

    #region Init

    public Transform ProfileIcon;
    public Transform LeagueIcon;
    public Transform GlobalIcon;
    public Transform CountryIcon;
    public Transform PremiumIcon;
    public Transform LastSeasonIcon;

    public TourneyPopup TourneyPopup;

    public TourneyRewardPopupView TourneyRewardPopupView;

    void Awake()
    {
        // The popup starts with the snap target on the Profile tab.
        SnapPosition = 0;
    }

    /// <summary>
    /// Removing the handler before adding it keeps at most one subscription of OnTourneyEnd to the
    /// static event.
    /// </summary>
    void OnEnable()
    {
        // Subscribe
        TourneyTimer.TourneyEnded -= OnTourneyEnd;
        TourneyTimer.TourneyEnded += OnTourneyEnd;
    }

    void OnDisable()
    {
        // Unsubsribe
        TourneyTimer.TourneyEnded -= OnTourneyEnd;
    }

    void LateUpdate()
    {
        // The swipe flags are cleared every frame, so they hold only what this frame's SwipeCheck
        // finds.
        SwipeLeft = SwipeRight = false;

        // Mouse/Touch Event Checker
        SwipeCheck();
        ScrollOnSwipe();

        // Mathf.Lerp moves the position by the TransitionTime fraction of the remaining gap each
        // frame. With 0.1, going from 0 toward 0.2 gives 0.02, then 0.038. A value of 1 or more
        // jumps straight to the target.
        ScrollRectToSnap.horizontalNormalizedPosition = Mathf.Lerp(ScrollRectToSnap.horizontalNormalizedPosition, SnapPosition, TransitionTime);
    }
    #endregion
    #region Event
    /// <summary>
    /// ChangePremiumUI shows an info text only while RewardTextInfo is inactive, so after this the
    /// reward notice stays on every tab.
    /// </summary>
    void OnTourneyEnd()
    {
        PremiumTextInfo.SetActive(false);
        NormalTextInfo.SetActive(false);

        RewardTextInfo.SetActive(true);
    }

    /// <summary>Opens the last season's chests, unless they were already collected.</summary>
    public void CollectReward()
    {
        TourneyData data = MogasTourneyManager.Instance.LocalTourneyData;
        if (data.PreviousTourneyPlayerReward != null && !data.IsPreviousRewardCollected)
            this.TourneyRewardPopupView.Show();
    }

    #endregion

    #region Swipe Event

    /// <summary>
    /// This clears the drag start, the delta and the dragging state. Unity also calls a method with
    /// this name in the editor when the component is added or reset.
    /// </summary>
    void Reset() { StartTouch = SwipeDelta = Vector2.zero; IsDragging = false; }
    /// <summary>
    /// This sets only the scroll target; the buttons, highlight, theme and TourneyPopup are left
    /// unchanged.
    /// </summary>
    void MovePanelTo(float newPos)
    {
        SnapPosition = newPos;
    }

    /// <summary>
    /// The drag start is recorded on mouse down or on the first touch's Began phase. Release, Ended
    /// or Canceled clears it. Touch is checked after the mouse, so in the same frame touch wins.
    /// </summary>
    void SwipeCheck()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartTouch = Input.mousePosition;
            IsDragging = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Reset();
            IsDragging = false;
        }

        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                StartTouch = Input.touches[0].position;
                IsDragging = true;
            }
            else if (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
            {
                Reset();
                IsDragging = false;

            }
        }


        // The delta is recomputed from zero each frame, so a stale value can't raise a swipe after
        // the drag ends.
        SwipeDelta = Vector2.zero;

        // If it's dragging
        if (IsDragging)
        {
            // The delta is measured from the drag start, not from the last frame, so a slow drag
            // still crosses the threshold.
            if (Input.touches.Length > 0)
                SwipeDelta = Input.touches[0].position - StartTouch;

            else if (Input.GetMouseButton(0))
                SwipeDelta = (Vector2)Input.mousePosition - StartTouch;
        }
        else
        {
            // Clearing this only between drags is what lets the next drag change the tab again.
            IsPanelChanged = false;
        }


        // For example, a delta of (-30, 10) with a threshold of 10 has magnitude 31.6. Since |x| >
        // |y|, it sets SwipeLeft. A mostly vertical drag sets neither flag.
        if (SwipeDelta.magnitude > SwipeThreshold)
        {
            float x = SwipeDelta.x;
            float y = SwipeDelta.y;

            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                if (x < 0) SwipeLeft = true;
                else SwipeRight = true;
                
            }
        }
    }

    /// <summary>
    /// A left swipe advances one tab (toward LastSeason), and a right swipe goes back one. The
    /// exact float matches work because only these same literals are written. At 1 a left swipe, at
    /// 0 a right swipe, or any other value matches no branch and does nothing. Unlike MoveUITo,
    /// each step also notifies TourneyPopup.
    /// </summary>
    void ScrollOnSwipe()
    {
        if (SwipeLeft && !IsPanelChanged && IsDragging)
        {
            if (SnapPosition == 0) { SnapPosition = 0.2f; IsPanelChanged = true; SetUIAccordingToTab(Tab.League); TourneyPopup.OnLeagueButtonClick(); }
            else if (SnapPosition == 0.2f) { SnapPosition = 0.4f;  IsPanelChanged = true; SetUIAccordingToTab(Tab.Global); TourneyPopup.OnGlobalButtonClick(); }
            else if (SnapPosition == 0.4f) { SnapPosition = 0.6f;  IsPanelChanged = true; SetUIAccordingToTab(Tab.Country); TourneyPopup.OnCountryButtonClick(); }
            else if (SnapPosition == 0.6f) { SnapPosition = 0.8f;  IsPanelChanged = true; SetUIAccordingToTab(Tab.Premium); TourneyPopup.OnPremiumButtonClick(); }
            else if (SnapPosition == 0.8f) { SnapPosition = 1f;    IsPanelChanged = true; SetUIAccordingToTab(Tab.LastSeason); TourneyPopup.OnLastSeasonClick(); }
        }
        else if (SwipeRight && !IsPanelChanged && IsDragging)
        {
            if (SnapPosition == 1) { SnapPosition = 0.8f; IsPanelChanged = true;  SetUIAccordingToTab(Tab.Premium);  TourneyPopup.OnPremiumButtonClick(); }
            else if (SnapPosition == 0.8f) { SnapPosition = 0.6f; IsPanelChanged = true; SetUIAccordingToTab(Tab.Country);  TourneyPopup.OnCountryButtonClick(); }
            else if (SnapPosition == 0.6f) { SnapPosition = 0.4f; IsPanelChanged = true; SetUIAccordingToTab(Tab.Global);  TourneyPopup.OnGlobalButtonClick(); }
            else if (SnapPosition == 0.4f) { SnapPosition = 0.2f; IsPanelChanged = true; SetUIAccordingToTab(Tab.League);  TourneyPopup.OnLeagueButtonClick(); }
            else if (SnapPosition == 0.2f) { SnapPosition = 0;    IsPanelChanged = true; SetUIAccordingToTab(Tab.Profile); TourneyPopup.OnPlayerProfileClick(); }
        }

    }

    #endregion

    #region Public Method

    /// <summary>
    /// A value outside the enum, for example from a cast, falls back to the League position.
    /// </summary>
    Vector3 GetTabPosition(Tab tab)
    {
        switch (tab)
        {
            // Sprite Square Position
            case Tab.Profile: return ProfileTabPosition;
            case Tab.League: return LeagueTabPosition;
            case Tab.Global: return GlobalTabPosition;
            case Tab.Country: return CountryTabPosition;
            case Tab.Premium: return PremiumTabPosition;
            case Tab.LastSeason: return LastSeasonTabPosition;

            default: return LeagueTabPosition;
        }
    }

    /// <summary>
    /// Like GetTabPosition, a value outside the enum falls back to the League button.
    /// </summary>
    Transform GetHighlightTransform(Tab tab)
    {
        switch (tab)
        {
            // Sprite Highlight
            case Tab.Profile: return ProfileB;
            case Tab.League: return LeagueB;
            case Tab.Global: return GlobalB;
            case Tab.Country: return CountryB;
            case Tab.Premium: return PremiumB;
            case Tab.LastSeason: return LastSeasonB;

            default: return LeagueB;
        }
    }


    /// <summary>
    /// This moves the tab queue in local space, and every call also logs an error naming
    /// SetSwipePosition as the replacement.
    /// </summary>
    void MoveTab(Vector3 position)
    {
        TabMovingQ.moveToLocal(position, TransitionTime);

        Debug.LogError("MoveTab(Vector3) is depricated, use SetSwipePosition(Tab) instead");
    }

    /// <summary>
    /// This overload moves to a local position; the Transform overload below moves to the target's
    /// world position.
    /// </summary>
    void MoveButtonHighlight(Vector3 position)
    {
        ButtonHighlightMovingQ.moveToLocal(position, TransitionTime);
    }

    void MoveButtonHighlight(Transform transform)
    {
        ButtonHighlightMovingQ.moveTo(transform.position, TransitionTime);
    }

    /// <summary>
    /// This updates only the UI and the snap target, without calling TourneyPopup; the swipe path
    /// makes those calls itself.
    /// </summary>
    public void MoveUITo(Tab tab)
    {
        SetUIAccordingToTab(tab);
    }

    /// <summary>
    /// The premium theme is on only for the Premium tab; every other tab restores the normal look.
    /// </summary>
    void SetUIAccordingToTab(Tab tab)
    {
        MoveButtonHighlight(GetHighlightTransform(tab));
        SetSwipePosition(tab);
        SetButtonClickImage(tab);
        ChangePremiumUI(tab == Tab.Premium);
    }

    /// <summary>
    /// All buttons are reset first, so exactly one shows as pressed. Profile and LastSeason use the
    /// round sprites, the rest the square ones. An undefined tab leaves all sprites as they were.
    /// </summary>
    void SetButtonClickImage(Tab tab)
    {
        switch (tab)
        {
            case Tab.Profile: ResetAllButtons(); ProfileButton.sprite = RoundPressed; break;
            case Tab.League: ResetAllButtons(); LeagueButton.sprite = SquarePressed; break;
            case Tab.Global: ResetAllButtons(); GlobalButton.sprite = SquarePressed; break;
            case Tab.Country: ResetAllButtons(); CountryButton.sprite = SquarePressed; break;
            case Tab.Premium: ResetAllButtons(); PremiumButton.sprite = SquarePressed; break;
            case Tab.LastSeason: ResetAllButtons(); LastSeasonButton.sprite = RoundPressed; break;
        }
    }

    void ResetAllButtons()
    {
        ProfileButton.sprite = RoundNormal;
        LeagueButton.sprite = SquareNormal;
        GlobalButton.sprite = SquareNormal;
        CountryButton.sprite = SquareNormal;
        PremiumButton.sprite = SquareNormal;
        LastSeasonButton.sprite = RoundNormal;
    }

    /// <summary>
    /// For example, Country has index 3, so its snap target is 3 × 0.2 = 0.6.
    /// </summary>
    void SetSwipePosition(Tab tab)
    {
        switch (tab)
        {
            case Tab.Profile: SnapPosition = 0; break;
            case Tab.League: SnapPosition = 0.2f; break;
            case Tab.Global: SnapPosition = 0.4f; break;
            case Tab.Country: SnapPosition = 0.6f; break;
            case Tab.Premium: SnapPosition = 0.8f; break;
            case Tab.LastSeason: SnapPosition = 1; break;
        }
    }

    /// <summary>
    /// Every icon is reset to scale 1 first, so only the chosen tab's icon ends up at 1.1.
    /// </summary>
    void SetIconScale(Tab tab)
    {
        ResetIcons();

        switch (tab)
        {
            case Tab.Profile: ProfileIcon.localScale = 1.1f * Vector3.one; break;
            case Tab.League: LeagueIcon.localScale = 1.1f * Vector3.one; break;
            case Tab.Global: GlobalIcon.localScale = 1.1f * Vector3.one; break;
            case Tab.Country: CountryIcon.localScale = 1.1f * Vector3.one; break;
            case Tab.Premium: PremiumIcon.localScale = 1.1f * Vector3.one; break;
            case Tab.LastSeason: LastSeasonIcon.localScale = 1.1f * Vector3.one; break;
            default: break;
        }
    }

    /// <summary>
    /// After waiting one frame, this eases the uniform scale toward the target by the
    /// TransitionTime fraction each frame. All axes are set from x, and it stops only when x equals
    /// scale exactly.
    /// </summary>
    IEnumerator ScaleTo(Transform transform, float scale)
    {
        yield return null;

        while (transform.localScale.x != scale)
        {
            transform.localScale = Mathf.Lerp(transform.localScale.x, scale, TransitionTime) * Vector3.one;
            yield return null;
        }
    }

    void ResetIcons()
    {
        ProfileIcon.localScale = 1f * Vector3.one;
        LeagueIcon.localScale = 1f * Vector3.one;
        GlobalIcon.localScale = 1f * Vector3.one;
        CountryIcon.localScale = 1f * Vector3.one;
        PremiumIcon.localScale = 1f * Vector3.one;
        LastSeasonIcon.localScale = 1f * Vector3.one;
    }

    /// <summary>
    /// This swaps the background, header and engraving sprites, the flakes and the header text
    /// between the two themes. The matching info text is shown only while the reward notice is
    /// inactive.
    /// </summary>
    void ChangePremiumUI(bool on)
    {
        if (on)
        {
            // PremiumTextInfo is already a GameObject, so .gameObject returns itself. Once the
            // tournament has ended, the reward notice stays in place of either info.
            PremiumTextInfo.gameObject.SetActive(!RewardTextInfo.activeSelf);
            NormalTextInfo.gameObject.SetActive(false);
            PopupBG.sprite = PopupPremiumBg;
            HeaderBG.sprite = HeaderPremiumBg;
            Engrave.sprite = EngravePremium;
            PremiumFlakes.SetActive(true);
            NormalFlakes.SetActive(false);
            PremiumHeaderText.SetActive(true);
            NormalHeaderText.SetActive(false);

        }
        else
        {
            PopupBG.sprite = PopupNormalBg;
            HeaderBG.sprite = HeaderNormalBg;
            Engrave.sprite = EngraveNormalBg;
            NormalFlakes.SetActive(true);
            PremiumFlakes.SetActive(false);
            PremiumTextInfo.gameObject.SetActive(false);
            PremiumHeaderText.SetActive(false);
            NormalHeaderText.SetActive(true);
            NormalTextInfo.gameObject.SetActive(!RewardTextInfo.activeSelf);

        }
    }


    #endregion
}
