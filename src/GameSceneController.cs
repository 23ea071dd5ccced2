/*
 * Drives the in-level HUD and the end-of-level flow. It shows and hides the top and bottom panels,
 * the score and bird counters, and the win, lose and continue menus, and it sends the player home,
 * into the next level or into a restart. Tweened panel changes go through ShowPanel, which acts
 * only when the tracked active flag changes, so repeated ManageHud calls do not replay a tween.
 * Quit and restart ask for confirmation in a dialog unless the player has infinite lives. Leaving
 * a level passes through the loading effect, and NextLevel either jumps straight into the
 * following level or returns to the map with LevelSelectController's static state set to open the
 * play dialog there.
 */
using System;
using Google2u;
using GameAnalyticsSDK;
using I2.MiniJSON;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class GameSceneController : WelrinorSingletonScene<GameSceneController>
{
	public Sprite exitDialogSprite;
	public GameObject PauseMenu, WinMenu, ContinueMenu, LoseMenu;
	public Button settingButton;
	[SerializeField]
	private GameObject scoreObj;
	[SerializeField]
	private GameObject birdCountObj;
	[SerializeField]
	private Button Bomb, Rainbow, Rope, FireBall;
	[SerializeField]
	private Canvas hudCanvas, levelUpButton;
	[SerializeField]
	private CanvasGroup bottomBG, topHeaderCG;


	[SerializeField]
	private TweenMe topPanel, bottomPanel;
	[SerializeField]
	private LayoutGroup boosterBar;

	/// <summary>
	/// Fetched from ContinueMenu on every enable.
	/// </summary>
	private ContinueUI continueUI;
	/// <summary>
	/// Tracked shown state of the bottom tween panel; ShowPanel reads and updates it so that Show
	/// and Close run only on a change.
	/// </summary>
	private bool isBottomPanelActive = false;
	private bool isTopPanelActive = false;

	/// <summary>
	/// True when the current level is listed in AppConfig.FastLevels and the next level is exactly
	/// the highest unlocked one. For example, current level 4 in the list with MaxLevelUnlocked 5
	/// gives true, while MaxLevelUnlocked 9 gives false.
	/// </summary>
	private bool IsFastLevel
	{
		get
		{
			Debug.Log("current level : " + GlobalData.GetCurrentLevel());
			for (int i = 0; i < AppConfig.FastLevels.Length; i++)
			{
				if (AppConfig.FastLevels[i] == GlobalData.GetCurrentLevel() 
				    && GlobalData.GetCurrentLevel() + 1 == WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked)
				{
					return true;
				}
			}
			return false;
		}
	}

	#region MonoBehaviour Methods

	/// <summary>
	/// Both panels start hidden without a tween and their flags stay false, so the first ManageHud
	/// call that asks for a panel tweens it in.
	/// </summary>
	protected void Start()
	{
		ShowTopPanel(false, false);
		ShowBottomPanel(false, false);
	}

	/// <summary>
	/// Runs on every enable, so the continue UI is told a level started each time; ContinueMenu
	/// must be assigned by then.
	/// </summary>
	protected void OnEnable()
	{
		continueUI = ContinueMenu.GetComponent<ContinueUI>();
		continueUI.LevelStarted ();
	}
	#endregion MonoBehaviour Methods

	#region Private Methods

	public GameObject ScoreObj
	{
		get
		{
			return scoreObj;
		}
	}
	#endregion Private Methods

	#region Public Methods

	public bool EnableBottomPanelRaycast
	{
		set{
			bottomBG.blocksRaycasts = value;
		}
	}

	/// <summary>
	/// Toggles the settings button and, through EnableBoostButtons, all assigned booster buttons
	/// together.
	/// </summary>
	public bool EnableBottomPanel {
		set {
			settingButton.interactable = value;
			EnableBoostButtons = value;
		}
	}

	/// <summary>
	/// Unassigned booster buttons are skipped, so a layout without some boosters still works.
	/// </summary>
	public bool EnableBoostButtons {
		set {
			if(Bomb != null){
				Bomb.interactable = value;
			}
			if(Rainbow != null){
				Rainbow.interactable = value;
			}
			if(FireBall != null){
				FireBall.interactable = value;
			}
			if(Rope != null){
				Rope.interactable = value;
			}
		}
	}

	/// <summary>
	/// The settings button is disabled while paused and re-enabled on resume, keeping it in step
	/// with the gameplay pause state.
	/// </summary>
	public void PauseGame(bool isGamePased)
	{
		if(!isGamePased)
		{
			GameplayController.Instance.OnGamePause(false);
			settingButton.interactable = true;
		}
		else
		{
			GameplayController.Instance.OnGamePause(true);
			settingButton.interactable = false;
		}
	}

	public void RestartLevelForBabyWitch()
	{
		WelrinorSceneManager.LoadSceneAsync(Constants.Levels.GAME);
	}

	public void QuitAndRestartGameUsingLife()
	{
		ShowRestartDialog(RestartGameUsingLife);
	}
	
	public void QuitAndGoHome()
	{
		ShowQuitDialog(GoToHomeScene);

	}
	
	/// <summary>
	/// A life is spent only when at least one remains; with none, the life shop opens and the level
	/// is not reloaded. Both level-select flags are cleared before the reload so the restarted
	/// level starts without them.
	/// </summary>
	public void RestartGameUsingLife()
	{
		WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(
			WelrinorSingletonSafe<BaseManager>.Instance.sfxUI.button, BaseManager.TAP_VOL, false);
		if (ItemManager.Lifes > 0) {
			WelrinorSingleton<ItemManager>.Instance.SpendLife(1);
			LevelSelectController.UsingLevelUp = false;
			LevelSelectController.IsSecondWitchAttack = false;
			WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(Constants.Levels.GAME);
		} else {
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP);
		}
	}

	public void CloseWinMenu()
	{
		GoToHomeScene();
	}

	/// <summary>
	/// A fast level jumps straight into the next one; otherwise SetNextLevel queues the play
	/// dialog, which the map scene shows after it loads.
	/// </summary>
	public void NextLevel()
	{
		if (IsFastLevel) {
			GoToNextLevel();
		} else {
			SetNextLevel();
			GoToHomeScene ();
		}
	}

	/// <summary>
	/// Acts only when gameplay allows the next level. ShowPlayDialog stores the level, its stars
	/// and its high score in static fields and sets NeedShowPlayDialog, which
	/// LevelSelectController.Update consumes.
	/// </summary>
	public void SetNextLevel()
	{
		if (GameplayController.HasInstance && 
			GameplayController.Instance.canPlayNextLevel) {
			LevelSelectController.ShowPlayDialog(GlobalData.GetCurrentLevel()+1);
		}
	}

	/// <summary>
	/// Branch values and the selected booster are cleared before leaving so they do not carry over
	/// into the map.
	/// </summary>
	public void GoToHomeScene()
	{
		BranchPairSetup.ResetAllValue();

		WelrinorSingleton<BoostManager>.Instance.ClearSelectedBooster();
		WelrinorSingletonSafe<BaseManager>.Instance.TensedAuidoStop();
		WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(Constants.Levels.MAP);
	}

	/// <summary>
	/// LastVisit is set to the new level so the map places its indicator there on a later visit.
	/// The current level is changed before the GAME scene loads so that scene reads the new number.
	/// </summary>
	public void GoToNextLevel()
	{
		BranchPairSetup.ResetAllValue();

		int nextLevel = GlobalData.GetCurrentLevel () + 1;
		LevelSelectController.LastVisit = nextLevel;
		WelrinorSingleton< BoostManager>.Instance.ClearSelectedBooster ();
		GlobalData.SetCurrentLevel (nextLevel);
		WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect (Constants.Levels.GAME);
	}

	/// <summary>
	/// The recorder is stopped only when an instance already exists.
	/// </summary>
	void OnDestroy() 
	{
		base.OnDestroy();
		if (WelrinorSingleton<WelrinorIosRecorder>.HasInstance){
			WelrinorSingleton<WelrinorIosRecorder>.Instance.StopRec();
		}
	}

	/// <summary>
	/// With infinite lives the callback runs at once and no dialog appears. Otherwise the texts and
	/// icon switch to their Neverland variants when GlobalData.IsNeverlandLevel(-1) is true. The
	/// Closed handler runs onQuit only when the pressed button's text equals the localized yes
	/// string; any other button just closes the dialog.
	/// </summary>
	private void ShowQuitDialog(Action onQuit)
	{
		if( WelrinorSingleton< ItemManager>.Instance.HasInfiniteLife )
		{
			onQuit();
		}
		else
		{
		
		string yes = TextStrings.Get(Localization.rowIds.ID_YES);
		//"QUIT","Do you want to exit this level? \n All progress of current level will be lost.
		WelrinorSingletonSafe<WelrinorDialog>.Instance.ShowExitDialog(
				TextStrings.Get(!GlobalData.IsNeverlandLevel(-1) ? Localization.rowIds.ID_LEVEL_QUIT_DESC : Localization.rowIds.ID_NEVER_QUIT_DESC),
				TextStrings.Get(!GlobalData.IsNeverlandLevel(-1) ? Localization.rowIds.ID_QUIT : Localization.rowIds.ID_NEVER_QUIT_START),
				yes, TextStrings.Get(Localization.rowIds.ID_NO),false,
			!GlobalData.IsNeverlandLevel(-1) ? exitDialogSprite : WelrinorSingletonSafe<SpriteLoader>.Instance.others.neverlandTornTicketIcon,
				TweenMe.ShowEffect.Scale0to1, 
			WelrinorPivot.None, true, false, true, GlobalData.IsNeverlandLevel(-1) ? 4 : 8, yes).Closed += (buttonText=>
			{
			if (buttonText == yes)
            {
                onQuit();
			}
			});
		}
	}

	/// <summary>
	/// Follows the same flow as ShowQuitDialog with fixed restart texts and sprite: onRestart runs
	/// directly under infinite lives, or when yes is pressed.
	/// </summary>
	private void ShowRestartDialog(Action onRestart)
	{
		
		if( WelrinorSingleton< ItemManager>.Instance.HasInfiniteLife )
		{
			onRestart();
		}
		else
		{
				string yes = TextStrings.Get(Localization.rowIds.ID_YES);
        		//RESTART?\Quitting now will deduct a live,Are you sure you want to restart?
		WelrinorSingletonSafe<WelrinorDialog>.Instance.ShowExitDialog(
			TextStrings.Get(Localization.rowIds.ID_LEVEL_RESTART_DESC),
			TextStrings.Get(Localization.rowIds.ID_RESTART),
			yes, TextStrings.Get(Localization.rowIds.ID_NO),false,
			exitDialogSprite,
			TweenMe.ShowEffect.Scale0to1, 
			WelrinorPivot.None, true, false, false, 0f, yes).Closed += (buttonText=>
			{
        if (buttonText == yes)
			{
        onRestart();
        }
        });
        }
		
	}

	/// <summary>
	/// Enables the bird counter
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void EnableBirdCounter(bool enable)
	{
		birdCountObj.SetActive(enable);
	}

	/// <summary>
	/// Enables the score board
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void EnableScoreBoard(bool enable)
	{
		// Score and bird counter are toggled together here, unlike EnableBirdCounter.
		scoreObj.SetActive(enable);
		birdCountObj.SetActive(enable);
	}

	/// <summary>
	/// Sets the hud canvas layer
	/// </summary>
	/// <param name="sortingLayerName">Sorting layer.</param>
	public void SetHudCanvasLayer(string sortingLayerName = "Default", int sortingOrder = 25)
	{
		// The level-up button always sorts above the HUD: two above at the default order 25
		// (giving 27), and one above otherwise (order 30 gives 31).
		hudCanvas.sortingLayerName = sortingLayerName;
		hudCanvas.sortingOrder = sortingOrder;
		levelUpButton.sortingLayerName = sortingLayerName;
		levelUpButton.sortingOrder = sortingOrder + ((sortingOrder == 25) ? 2 : 1);
	}

	/// <summary>
	/// With tween, the change goes through ShowPanel and its flag; without tween, the GameObject is
	/// toggled directly and isBottomPanelActive is left as it was.
	/// </summary>
	public void ShowBottomPanel(bool show, bool tween)
	{
		if (tween) {
			ShowPanel(show, bottomPanel, ref isBottomPanelActive);
		} else {
			bottomPanel.gameObject.SetActive(show);
		}
	}

	public void ShowTopPanel(bool show, bool tween)
	{
		if (tween) {
			ShowPanel(show, topPanel, ref isTopPanelActive);
		} else {
			topPanel.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Shows the continue menu
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowContinueMenu(bool show)
	{
		// On Neverland levels, the four-argument ManageHud keeps the score shown and hides only
		// the bird counter and bottom panel while the continue menu is up. On other levels, both
		// counters and the bottom panel hide. The top panel stays shown in both cases.
		continueUI.ShowUI(show);
		if (GlobalData.IsNeverlandLevel(-1)) {
			ManageHud(!show, true, true, !show);
		} else {
			ManageHud(!show, true, !show);
		}
	}
	/// <summary>
	/// Shows the lose menu
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowLoseMenu(bool show)
	{
		// The panels and counters are hidden whether the lose menu is being shown or hidden.
		LoseMenu.SetActive(show);
		ManageHud(false, false, false);
	}

	/// <summary>
	/// Shows the win menu
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowWinMenu(bool show)
	{
		WinMenu.SetActive(show);
		// Stars and the level end are reported only when the menu is shown; the score elements
		// stay visible and both panels close either way.
		if (show)
		{
			WelrinorQuestManager.Instance.LevelWon(LevelPlayerPrefs.GetStar(GlobalData.GetCurrentLevel()));
			GameplayController.Instance.LevelEnded();
		}
		ManageHud(false, false, true);
	}

	/// <summary>
	/// Panels are tweened through ShowPanel and the counters are set directly; the four-argument
	/// overload below splits the score from the bird counter.
	/// </summary>
	public void ManageHud(bool showBottomPanel, bool showTopPanel, bool showScoreElements)
	{
		ShowPanel(showBottomPanel, bottomPanel, ref isBottomPanelActive);
		ShowPanel(showTopPanel, topPanel, ref isTopPanelActive);
		scoreObj.SetActive(showScoreElements);
		birdCountObj.SetActive(showScoreElements);
	}

	public void ManageHud(bool showBottomPanel, bool showTopPanel, bool showScore, bool showTask)
	{
		ShowPanel(showBottomPanel, bottomPanel, ref isBottomPanelActive);
		ShowPanel(showTopPanel, topPanel, ref isTopPanelActive);
		scoreObj.SetActive(showScore);
		birdCountObj.SetActive(showTask);
	}

	/// <summary>
	/// isActive is passed by reference, so the caller's field changes. A call that asks for the
	/// current state does nothing, so a running tween is not restarted.
	/// </summary>
	public void ShowPanel(bool show, TweenMe panel, ref bool isActive)
	{
		if (show) {
			if (!isActive) {
				isActive = true;
				panel.Show();	
			}
		} else {
			if (isActive) {
				isActive = false;
				panel.Close();
			}
		}
	}

	public Vector2 UnlockedBoosterPosition(BoostType boostType, Transform darkBGParent)
	{
		int boostButtonIndex = GetBoostButtonIndex(boostType);
		// The layout group is disabled while the position is read, so that child positions stay
		// fixed, and enabled again afterwards.
		boosterBar.enabled = false;
		// Booster slots start at child 1, hence the offset of one from GetBoostButtonIndex.
		Transform boosterSlot = boosterBar.transform.GetChild(boostButtonIndex + 1);
		Vector2 boosterBarPos = new Vector2(boosterSlot.position.x, boosterSlot.position.y);
		boosterBar.enabled = true;
		return boosterBarPos;
	}

	/// <summary>
	/// Bomb maps to 0, Magic to 1, Fireball to 2, and any other boost type to 3.
	/// </summary>
	public int GetBoostButtonIndex(BoostType boostType)
	{
		return boostType == BoostType.Bomb ? 0 :
			boostType == BoostType.Magic ? 1 : boostType == BoostType.Fireball ? 2 : 3;
	}

	public void CheckForNeverlandBoost()
	{
		// Applies only to the Infinte game type; elsewhere the booster locks are left untouched.
		if (GameplayController.Instance.GameType != GameType.Infinte) {
			return;
		}
		for (int i = 0; i < boosterBar.transform.childCount; i++) {
			BoostButton bb = boosterBar.transform.GetChild(i).GetComponentInChildren<BoostButton>();
			// A child without a booster button, such as child 0, is skipped.
			if (bb != null) {
				// A booster stays locked unless it was activated before the level.
				bb.forcedLockBoost = !WelrinorSingleton<BoostManager>.Instance.IsPreLevelBoostActivated(bb.myBoost);
			}
		}
	}

	public void SetTopHeaderAlpha(float alpha = 1.0f) {
		// Runs only when AppConfig.HIDE_HEADER is set and the header group exists.
		if (!AppConfig.HIDE_HEADER || topHeaderCG == null) {
			return;
		}
		// Tweens from the current alpha over 0.2 seconds, ignoring time scale so it still advances
		// when Time.timeScale is zero; the completion handler then sets the exact target.
		LeanTween.value(gameObject, topHeaderCG.alpha, alpha, 0.2f)
			.setOnUpdate((float res)=> {
				topHeaderCG.alpha = res;
			})
			.setOnComplete(() => {
				topHeaderCG.alpha = alpha;
			}).setIgnoreTimeScale(true);
	}

	#endregion Public Methods
}
