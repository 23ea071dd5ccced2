/*
 * Runs the level map. It scales the map canvas to the screen, maps the TouchScroller position onto
 * the camera within MinCam and MaxCam, requests map worlds near the view, and moves the level
 * indicator from the last visited level to a newly unlocked one. Static fields carry state between
 * scenes: LastVisit, NewUnlockedLevel and the queued play-dialog values are written by the game
 * scene and read here. OnEnable resets the positioning flags. Update then places the indicator and
 * camera, starts the unlock animation when asked, and shows the unlock popups and the queued play
 * dialog. LateUpdate follows scrolling only after positioning has finished. Scroll values are
 * world heights times 100.
 */
using UnityEngine;
using System.Collections;
using Welrinor;
using AppConfig_;
using System.Collections.Generic;

public class LevelSelectController : WelrinorSingletonScene<LevelSelectController>
{
	/// <summary>
	/// Last visited level.
	/// </summary>
	public static int LastVisit = -1;
	/// <summary>
	/// Level just unlocked and waiting for the indicator move, or -1 when there is none; Update
	/// resets it to -1 after showing the unlock popups.
	/// </summary>
	public static int NewUnlockedLevel = -1;
	/// <summary>
	/// Level, stars and high score stored by ShowPlayDialog for the pre-level popup.
	/// </summary>
	public static int QueuedLevel = 0;
	public static int QueuedStar = 0;
	public static int QueuedHighScore = 0;
	/// <summary>
	/// Camera limits in world units; LateUpdate multiplies them by 100 to clamp the scroll
	/// position.
	/// </summary>
	public static float MaxCam = 500;
	public static float MinCam = 0;
	public const int MAXLEVEL = 5000;
	/// <summary>
	/// Added to a level button's height when MaxCam is set from a level; SetScaling replaces it
	/// with a resolution-based value.
	/// </summary>
	private float maxCamDelta = -0.4f;
	public static bool HasAnyExtraWorldToLoad = true;
	/// <summary>
	/// Set on the first enable while playing; Update does nothing until then.
	/// </summary>
	public static bool FinishedSetup = false;
	/// <summary>
	/// False while the indicator is moving; Update waits on it before showing the unlock popups or
	/// the play dialog.
	/// </summary>
	public static bool FinishedMoveSquirrelIcon = true;
	public static bool NewLevelRewardRecieved = true;

	public static bool IsAchivement = false;
    public static bool NeedShowPlayDialog = false;
	public static bool NeedShowLevelsComplete = false;
	public static bool NeedUpdateMoveSquirrelIcon = false;

    public static bool UsingLevelUp = false;
	public static bool IsSecondWitchAttack = false;

	private const float LEVEL_INDICATOR_SPEED = 1.7f;
    public const float _add = 7.5f;
    private const float GATE_GAP_MAX = 15.0f;
    private const float GATE_GAP_MIN = 12.5f;
    private const float CAM_Y_OFFSET = 2.0f;
    private const float IPAD_GAP = 0f;
    private const float IPHONE_GAP = -1.1f;
    private const float COMING_SOON_GAP = 1.8f;
    private const float MIN_MOVE_VISIBILITY_CHECK = 0.5f;
    private const float MAX_CAM_MOVE_PER_FRAME = 0.9f;
    /// <summary>
    /// float.MinValue marks that no scroll has been applied yet, so the first LateUpdate move has
    /// no per-frame limit.
    /// </summary>
    private float prevY = float.MinValue;

    public BranchPairSetup branchPairSetup;
    public MapWorldManager worldManager;
	public Transform MapCanvas;
	public WhatsNextButton whatsNextButton;
	public GameObject squirrelIcon;
	public PreLevelPopUp preLevelPopup;
	bool finishedPositioning = false;
	bool setCamPosOnlyOnce = false;
	bool isAutoScrolling = false;
	TouchScroller myScroller;
	float lastCheckPosY = 0; // for world loading only
	/// <summary>
	/// Half-height of the band around the camera inside which a world counts as visible; computed
	/// in SetScaling.
	/// </summary>
	float visibilityDelta = 0;
	public void Awake()
	{
		base.Awake();
		myScroller = GetComponent<TouchScroller>();
		// LastVisit is forced to 1 only while level 1 is the highest unlocked and no unlock is
		// pending; otherwise the value left by the previous scene stays.
		if(WelrinorSingleton< UnlockManager>.Instance.MaxLevelUnlocked == 1)
		{
			LastVisit = NewUnlockedLevel == -1 ? 1 : LastVisit;
		}
		HasAnyExtraWorldToLoad = true;

		if (WelrinorSingletonSafe<BgMusicManager>.HasInstance)
		{
			WelrinorSingletonSafe<BgMusicManager>.Instance.PlayMapClip();
		}
	}
	
	public void OnEnable()
	{
		myScroller.enabled = true;

		preLevelPopup.Clean ();
		SetScaling();
		// Clearing both flags makes Update position the indicator and camera again on every
		// enable.
		finishedPositioning = false;
		setCamPosOnlyOnce = false;

		// An indicator move cut short by a disable is restarted on the next enable.
		if (!FinishedMoveSquirrelIcon) {
			NeedUpdateMoveSquirrelIcon = true;
		}
		if(Application.isPlaying)
		{
			FinishedSetup = true;
		}
		
		// MaxCam is set asynchronously once the button for the cam-lock level exists.
		SetMaxCam(WelrinorSingleton<UnlockManager>.Instance.GetCamLockLevel());
		WelrinorSingletonSafe<WelrinorLoading>.Instance.Hide();
		Resources.UnloadUnusedAssets();
	}
	public void SetIconAtLevel()
	{
		// at the start of go to map, we need to set the square icon position
		StartCoroutine("UpdatePlayerIcon");
	}

	/// <summary>
	/// Polls once per frame until the highest unlocked level's button exists, then snaps the
	/// indicator onto it.
	/// </summary>
	IEnumerator UpdatePlayerIcon()
	{
		SelectLevel level = null;
		while (level == null)
		{
			// need to load the world first
			level = MapWorldManager.Instance.GetLevelButton(WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked);
			
			yield return new WaitForEndOfFrame();
		}
		// assume level won't be null at this point.
		// update it's position quickly
		squirrelIcon.transform.position = level.transform.position;
		yield break;
	}

	public void Update()
	{
		if(FinishedSetup)
		{
			if(NeedUpdateMoveSquirrelIcon)
            {
				// UnlockingAnimations clears NeedUpdateMoveSquirrelIcon before its first yield, so
				// each request starts only one coroutine.
				StartCoroutine(UnlockingAnimations());
			}

            if (!finishedPositioning)
            {
                // With no pending unlock, the indicator goes to the highest unlocked level and the
                // camera moves there once. finishedPositioning is set only inside the callback,
                // after the button exists.
                if (NewUnlockedLevel == -1)
                {
                    worldManager.GetLevelAsync(WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked, delegate(SelectLevel lbp)
                    {
                        squirrelIcon.transform.position = lbp.transform.position;
                        if (!setCamPosOnlyOnce)
                        {
                            setCamPosOnlyOnce = true;
                            MoveCam(squirrelIcon.transform.position.y + CAM_Y_OFFSET);
                        }

                        if (whatsNextButton != null)
                        {
                            whatsNextButton.SetWhatsNextPosition();
                        }

                        finishedPositioning = true;
                    });
                }
                else
                {
                    if (!setCamPosOnlyOnce)
                    {
                        setCamPosOnlyOnce = true;
						// When the new level is the first of a world, the camera follows the
						// indicator's current height and setCamPosOnlyOnce is reset, so this
						// branch repeats every frame until the move finishes. Otherwise, the
						// camera moves once to the new level's button.
						if((NewUnlockedLevel % UnlockManager.WORLD_SIZE) == 1){
							setCamPosOnlyOnce = false;
							MoveCam(squirrelIcon.transform.position.y + CAM_Y_OFFSET);
						}else{
							worldManager.GetLevelAsync(NewUnlockedLevel, delegate(SelectLevel lbp)
							{
								MoveCam(lbp.transform.position.y + CAM_Y_OFFSET);
							});
						}
                    }

                    // Positioning ends only once the indicator move is done. The popups then show,
                    // the new level becomes LastVisit, and the pending unlock is cleared so this
                    // block runs once.
                    finishedPositioning = FinishedMoveSquirrelIcon;
                    if(finishedPositioning)
                    {
                        // The popup shows what the new level opens; each ToUnlock call answers None when it opens nothing.
                        UnlockManager unlocks = WelrinorSingleton<UnlockManager>.Instance;
                        if (unlocks.IsAnyAnimalUnlocking(NewUnlockedLevel)) UnlockUI.Instance.UnlockAnimal(unlocks.ToUnlockAnimal(NewUnlockedLevel, true), WelrinorPivot.None, true);
                        if (unlocks.IsAnyBoostUnlocking(NewUnlockedLevel)) UnlockUI.Instance.UnlockBoost(unlocks.ToUnlockBoost(NewUnlockedLevel, true), WelrinorPivot.None, true);
                        CharacterTheme character = unlocks.ToUnlockCharacterTheme(NewUnlockedLevel, true);
                        if (character != CharacterTheme.None) UnlockUI.Instance.UnlockCharacterTheme(character, WelrinorPivot.None, true);
                        EnemyTheme dragon = unlocks.ToUnlockDragonTheme(NewUnlockedLevel, true);
                        if (dragon != EnemyTheme.None) UnlockUI.Instance.UnlockDragonTheme(dragon, WelrinorPivot.None, true);
                        RescueBirdTheme babyBird = unlocks.ToUnlockBabyBirdTheme(NewUnlockedLevel, true);
                        if (babyBird != RescueBirdTheme.None) UnlockUI.Instance.UnlockBabyBirdTheme(babyBird, WelrinorPivot.None, true);
                        LastVisit = NewUnlockedLevel;
                        NewUnlockedLevel = -1;
                    }
                }
			}

			// The queued play dialog waits until setup and the indicator move are both finished.
			if(NeedShowPlayDialog && FinishedSetup && FinishedMoveSquirrelIcon)
			{
				NeedShowPlayDialog = false;
				preLevelPopup.Show ();
			}
		}
	}
	
	public void LateUpdate()
	{
		if(!finishedPositioning) {
			return;
		}
		
		// Example: MinCam 0 and MaxCam 500 give a scroll range of 0 to 50000. With prevY 1000, a
		// scroll to 1500 becomes 1090, since each frame moves at most 90, which is 0.9 world
		// units.
		if(myScroller.scrollPosition.y != prevY)
		{
			float newCamY = Mathf.Clamp( myScroller.scrollPosition.y , MinCam * 100f, MaxCam * 100f );
			if(prevY != float.MinValue) {
				// this won't allow middle mouse wheel to maxmize speed, we'll add maximum
				// distance per frame to achieve somewhat linear movement
				newCamY = Mathf.Clamp( newCamY, prevY - 90f , prevY + 90f );
			}
			myScroller.scrollPosition = new Vector2(0, newCamY);
			TouchScroller.EnableFlip = true;
			// While a visible world is still loading, the camera stays put, the scroll position is
			// pulled back to the camera's height, and prevY is not updated.
			if(!NeedAnyWorldIdToLoad())
			{
				MoveCam(myScroller.scrollPosition.y / 100.0f, false);
				prevY = myScroller.scrollPosition.y;
			}
			else
			{
				TouchScroller.EnableFlip = false;
				// do not change scroll position while loading
				myScroller.scrollPosition.y = Mathf.Clamp( Camera.main.transform.position.y*100f , MinCam * 100f, MaxCam * 100f );
				Debug.LogWarning("Locking Camera, rejecting scroll");
			}
		}
	}
	
	public void OnDisable()
	{
		StopAllCoroutines();
		// An auto-scroll stopped midway can run again; Clean below gives the scroller back.
		isAutoScrolling = false;
		preLevelPopup.Clean ();
		NeedShowPlayDialog = false;
	}
	
	private void SetScaling()
	{
		// scale is width/height times 1.333333, so a 4:3 screen gives about 1.78 and a 16:9 screen
		// about 2.37. MinCam and the visibility band both depend on this scale.
		float scale = (float)Screen.width / (float)Screen.height * 1.333333f;
		MapCanvas.localScale = new Vector3(scale, scale, 1);
		MinCam = Camera.main.orthographicSize - (3.3333333F * scale) - WelrinorUILib.MAP_OFFSET;
		maxCamDelta = WelrinorUILib.LerpResolution(0, (IPHONE_GAP));
		visibilityDelta = (15.54f * MapCanvas.localScale.y) + Camera.main.orthographicSize + Mathf.Max(MAX_CAM_MOVE_PER_FRAME, MIN_MOVE_VISIBILITY_CHECK);
	}

	private void SetMaxCam(int level)
	{
		worldManager.GetLevelAsync(Mathf.Min(MAXLEVEL, level), delegate(SelectLevel lbp)
		{
			SetMaxCamByLevel(lbp, true);
		});
	}

	/// <summary>
	/// Without setMaxCamByWorld, MaxCam is the button's height plus maxCamDelta and CAM_Y_OFFSET,
	/// with COMING_SOON_GAP added at MAXLEVEL. With it, MaxCam is the height of the button's
	/// great-grandparent transform plus a gap lerped from 15 down to 12.5 by the resolution factor.
	/// </summary>
	public void SetMaxCamByLevel(SelectLevel level, bool setMaxCamByWorld = false)
	{
		if(level == null) {
			return;
		}
		if(setMaxCamByWorld == false)
		{
			MaxCam = level.transform.position.y + maxCamDelta + CAM_Y_OFFSET;
			if(level.ID == MAXLEVEL) {
				MaxCam += COMING_SOON_GAP;
			}
		}
		else
		{
			Transform world = level.transform.parent.parent.parent;
			MaxCam = world.position.y + Mathf.Lerp(GATE_GAP_MAX,GATE_GAP_MIN,WelrinorUILib.GetMyLerpResolution(false));
		}
	}
	
	/// <summary>
	/// The scroll position stores the unclamped height, while the camera is clamped to MinCam and
	/// MaxCam. Visibility is rechecked only after the camera moves more than 0.5 from the last
	/// check: with lastCheckPosY at 10, a move to 10.3 skips the check and a move to 10.6 runs it.
	/// </summary>
	private void MoveCam(float newposy, bool checkLoading = true)
	{
		myScroller.scrollPosition.y = newposy * 100f;
		newposy = Mathf.Clamp(newposy, MinCam, MaxCam);
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, newposy, Camera.main.transform.position.z);
		if(checkLoading) {
			HasAnyExtraWorldToLoad = NeedAnyWorldIdToLoad();
		}
		
		float checkDiff = Mathf.Abs(lastCheckPosY - newposy);
		if(checkDiff > MIN_MOVE_VISIBILITY_CHECK)
		{
			lastCheckPosY = newposy;
			CheckWorldVisibility();
		}
	}

	void CheckWorldVisibility()
	{
		foreach(MapWorld world in MapWorldManager.Instance.worlds.Values)
		{
			world.SetVisibility( IsWorldPositionVisible(world.transform.position.y) );
		}
	}

	/// <summary>
	/// World 1 sits at the manager's height, and each later world is 22.2 times the canvas scale
	/// higher.
	/// </summary>
	float GetWorldPosition(int worldId)
	{
		return (worldId - 1) * 22.2f * MapCanvas.localScale.y + MapWorldManager.Instance.transform.position.y;
	}

	bool IsWorldIdVisible(int worldId) {
		return IsWorldPositionVisible( GetWorldPosition(worldId), 0f );
	}

	/// <summary>
	/// A world is visible when its height lies within visibilityDelta plus addDelta of the camera's
	/// height.
	/// </summary>
	bool IsWorldPositionVisible(float worldPosY, float addDelta = 0f)
	{
		return Mathf.Abs(worldPosY - Camera.main.transform.position.y) < visibilityDelta + addDelta;
	}


	private IEnumerator UnlockingAnimations()
	{
		NeedUpdateMoveSquirrelIcon = false;
		FinishedMoveSquirrelIcon = false;

        if (squirrelIcon != null)
        {
            // LastVisit is clamped into 1..MAXLEVEL, which also turns the initial -1 into 1.
            LastVisit = Mathf.Clamp(LastVisit, 1, MAXLEVEL);
            SelectLevel LastButton = null;
            worldManager.GetLevelAsync(LastVisit, delegate(SelectLevel lbp)
            {
                LastButton = lbp;
            });
            
            // Waits frame by frame until the last visited level is loaded before placing the
            // indicator on its button.
            while (!worldManager.IsLevelLoaded (LastVisit))
            {
                yield return null;
            }
            
            if (squirrelIcon != null && LastButton != null)
            {
                squirrelIcon.transform.position = LastButton.transform.position;
            }
            
            if (whatsNextButton != null)
            {
                whatsNextButton.SetWhatsNextPosition();
            }
            
            // Outside achievements, the move waits until the ad popup allows the indicator to
            // move.
            if (!IsAchivement)
            {
                yield return new WaitUntil(WelrinorSingletonScene<ShowAdPopup>.Instance.CanMoveLevelIndicator);
            }
            
            StartCoroutine(MovingIcon());

        }
	}


	IEnumerator MovingIcon() {
        yield return new WaitForSeconds(0.2f);
        yield return new WaitUntil(TouchScroller.IsEnabled);
		MoveMeToTourney.Beginanim = true;
      	WelrinorLog.Info("MovingIcon on map to: " + NewUnlockedLevel);
		// Levels outside 1..MAXLEVEL, including -1, skip the move and go straight to finishing.
		if(NewUnlockedLevel >= 1 && NewUnlockedLevel <= MAXLEVEL)
		{
			SelectLevel NewButton = null;
			worldManager.GetLevelAsync(NewUnlockedLevel, delegate(SelectLevel lbp)
			{
				NewButton = lbp;
			});
			
			while(!worldManager.IsLevelLoaded(NewUnlockedLevel))
			{
				yield return null;
			}
			// The move time is distance / 1.7, clamped to 0.4..4 seconds and then scaled by
			// DelayMulti. A distance of 3.4 gives 2 seconds; distances under 0.68 take 0.4 seconds
			// and distances over 6.8 take 4.
			float distance = Vector2.Distance(NewButton.transform.position, squirrelIcon.transform.position);
			// divide the speed
			float moveTime = Mathf.Clamp(distance / LEVEL_INDICATOR_SPEED, 0.4f, 4f) * preLevelPopup.DelayMulti();
			// but set the travel time for camera to follow the squirrel correctly
			MoveMeToTourney.TravelTime = moveTime;
			// TravelTime keeps the undivided time; for achievements, only the indicator's own move
			// runs three times faster.
			if(IsAchivement)
			{
				moveTime /= 3f;
			}
			MovingQueue mq = squirrelIcon.GetComponent<MovingQueue>();
			mq.moveTo(NewButton.transform.position, moveTime);
			// The extra 0.3 seconds lets the move complete before the finish flag is set.
			yield return new WaitForSeconds(moveTime + 0.3f);
		}

        yield return new WaitUntil(TouchScroller.IsEnabled);
		IsAchivement = false;
		FinishedMoveSquirrelIcon = true;
    }

	/// <summary>
	/// The level is clamped into 1..MAXLEVEL and its stars and score are read now. Update shows the
	/// popup once setup and the indicator move are finished.
	/// </summary>
	public static void ShowPlayDialog(int level)
	{
		int clampedLevel = Mathf.Clamp(level, 1, MAXLEVEL);
		NeedShowPlayDialog = true;
		QueuedLevel = clampedLevel;
		QueuedStar = LevelPlayerPrefs.GetStar(QueuedLevel);
		QueuedHighScore =  LevelPlayerPrefs.GetScore(QueuedLevel);
	}

	bool NeedAnyWorldIdToLoad()
	{
		// The nearest world number (1-based) comes from the scroll position; its last level (a
		// multiple of 20) is checked, and the next world is also requested so it preloads.
		int worldId = ((int)((((myScroller.scrollPosition.y / 100f)/22.2f) / MapCanvas.localScale.y) + 1.5f));
		bool canAutoLoad = false;
		// Example: scroll 4440 with canvas scale 1 gives 44.4/22.2 = 2, plus 1.5 gives 3.5, so
		// worldId is 3 and worlds 3 and 4 are checked. The method returns true only when an
		// unloaded checked world is visible, but the load request goes out either way.
		for(int i = 0; i < 2; i++) {
			
			// Max(1, ...) keeps the level id at least 1 when worldId is 0.
			int checkLevelId = Mathf.Max(1, (worldId + i) * UnlockManager.WORLD_SIZE);
			if(!worldManager.IsLevelLoaded(checkLevelId))	{
				if(IsWorldIdVisible(worldId + i)) {
					canAutoLoad = true;
				}
				worldManager.GetLevelAsync(checkLevelId);
			}
		}
		return canAutoLoad;
	}

	/// <summary>
	/// A call made while an auto-scroll is running is ignored.
	/// </summary>
	public void MoveCameraToIndicator() {
		if(isAutoScrolling) {
			return ;
		}
		isAutoScrolling = true;
		StartCoroutine( AutoScroll() );
	}

	IEnumerator AutoScroll() {
		TouchScroller.Enabled = false;
		float targetY = ((squirrelIcon.transform.position.y + CAM_Y_OFFSET + 0.3f) * 100f) ;
		float diff = targetY - myScroller.scrollPosition.y;

		// Steps are five per whole 400 of distance, with the fraction dropped: a diff of 1000
		// gives 2×5 = 10 steps of 100, one per frame. Under 400, the loop runs no steps and the
		// final assignment jumps straight to the target.
		int steps = Mathf.Abs( 5 * (int)(diff/400f) );
		float stepsVal = Mathf.Abs(diff/(float)steps);
		int dir = diff > 0 ? 1 : -1;
		int stepCount = 1;
		while(stepCount <= steps) {
			myScroller.scrollPosition.y += stepsVal * dir;
			stepCount++;
			yield return null;
		}
		myScroller.scrollPosition.y = targetY;

		isAutoScrolling = false;
		TouchScroller.Enabled = true;
	}
}
