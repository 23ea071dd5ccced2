/*
 * Drives a gameplay character's Spine skeleton and sounds through the IGameplayAnim callbacks:
 * each callback picks a clip name and plays it on track 0 through PlayAnim, which ignores requests
 * while a power-up animation is flagged. Completions of the short reaction and power-up clips go
 * to animationCheck, which returns to idle while play goes on, or to the win or crying clip once
 * the game has ended. The Spine events named in spawnPowerUpEvent and throwPowerUpEvent hand a
 * boost bubble to GameplayController and tween it. Update runs the throw timer and mutes the audio
 * when sound is off. The object starts inactive, and GameStarting shows it.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using Welrinor;

public class CharacterItem : MonoBehaviour, IGameplayAnim {
    /// <summary>
    /// Bone chosen in the inspector from the skeletonRenderer's skeleton; in this class it is only
    /// returned by GetBoneName.
    /// </summary>
    [SpineBone("",
     "skeletonRenderer",
     true)]
    [SerializeField]
    private string powerupBone;
    [SerializeField]
    private Spine.Unity.SkeletonAnimation spineAnimation;
    [SerializeField]
    private WelrinorAudioSource audioSource;
    public Spine.Unity.SkeletonAnimation handSpineAnimator;
    public Vector3 startPosition = Vector3.zero;
    public Vector3 endPosition = Vector3.zero;
    [SerializeField]
    private float TOTAL_MOVE_TIME = 1.9f;
    public CharacterTheme me;
    private Spine.AnimationState spineAnimationState;
    [SerializeField]
    private GameObject shadow;
    [SerializeField]
    private BoneFollower powerupPlace;

    [SerializeField]
    private int powerUpZorder = 11;
    [SerializeField]
    [SpineEvent]
    private string spawnPowerUpEvent = string.Empty;
    [SerializeField]
    [SpineEvent]
    private string throwPowerUpEvent = string.Empty;

    /// <summary>
    /// While true, PlayAnim ignores every request so the power-up clip is not cut off; the power-up
    /// completion handler clears it, and so does a call 0.5 s after ThrowPowerUp.
    /// </summary>
    private bool isPlayingPowerUpAnimation = false;
    public bool moveMe = false;
    /// <summary>
    /// Seconds since the last Throw; FixingThrowAnimation adds frame time to it until it passes
    /// throwDuration.
    /// </summary>
    private float throwTime;
    public bool isThrow = false;
    private float throwDuration = 1.5f;
    /// <summary>
    /// Set by BirdLanded; after the game ends, animationCheck plays Win when it is true and the
    /// crying loop otherwise.
    /// </summary>
    private bool isFinal = false;
    /// <summary>
    /// Once true, Win and GameOver return at once and Aim only stops the audio; nothing in this
    /// class sets it back to false.
    /// </summary>
    private bool isWin = false;

    /// <summary>
    /// A walking character is placed at startPosition; every character stays hidden until
    /// GameStarting activates it.
    /// </summary>
    private void Awake() {
        if (moveMe) {
            transform.localPosition = startPosition;
        }
        gameObject.SetActive(false);
    }

    private void Start() {
        SetAnimationState();
    }

    protected void OnDestroy() {
        // Unsubscribes the Spine handlers and cancels tweens and delayed calls bound to this
        // object, so none of them runs after destruction.
        if (this != null && spineAnimationState != null) {
            spineAnimationState.Complete -= SpineAnimationState_Complete;
            spineAnimationState.Event -= SpineAnimationState_Event;
        }
        LeanTween.cancel(gameObject);
    }

    private void PlayNormal() {
        // The this != null check uses Unity's destroyed-object comparison, so a tween callback
        // that arrives after destruction does nothing.
        if (this != null) {
            shadow.SetActive(true);
            ((IGameplayAnim)this).Normal();
        }
    }

    private void Update() {
        FixingThrowAnimation();
        // Volume is 0 only when a settings instance exists and has sound off; with no settings
        // instance the audio plays at full volume.
        if (WelrinorSingleton<WelrinorSetting>.HasInstance && !WelrinorSingleton<WelrinorSetting>.Instance.userSetting.soundOn) {
            audioSource.volume = 0;
        } else {
            audioSource.volume = 1;
        }
    }

    private void FixingThrowAnimation() {
        // Runs only during a throw while remainBubbleShoot is at least -1; at -2 the sum is 0,
        // below 1, so the timer stops counting.
        if (!isThrow || (WelrinorSingletonScene<GameplayController>.Instance.remainBubbleShoot + 2) < 1) {
            return;
        }

        // Adds frame time while below throwDuration; on the first frame after it has passed 1.5 s,
        // the character goes back to idle and the throw ends.
        if (throwTime < throwDuration) {
            throwTime += Time.deltaTime;
        } else if (throwTime > throwDuration) {
            PlayNormal();
            isThrow = false;
        }
    }

    #region IAnimator interface
    #region PlayerAnimation

    void IGameplayAnim.GameStarting() {
        // On a second witch attack the character appears already at endPosition in idle, with no
        // entry clip, sound or walk.
        if (LevelSelectController.IsSecondWitchAttack) {
            transform.localPosition = endPosition;
            gameObject.SetActive(true);
            PlayNormal();
        } else {
            gameObject.SetActive(true);

            var animationname = "Entry";

            TOTAL_MOVE_TIME = 2f * AnimCtrl.GetAnimationDuration(spineAnimation, animationname);

            // Both branches of the check name Entry, so Entry is always requested, looping.
            PlayAnim(AnimCtrl.IsValidAnimation(spineAnimation, animationname) ? animationname : "Entry", true);

            audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxMinions.entry, 1f, true);
            // A walking character tweens to endPosition and goes idle on arrival; the others wait
            // the same time in place, and their entry sound is stopped at once.
            if (moveMe) {
                LeanTween.moveLocal(gameObject, endPosition, TOTAL_MOVE_TIME).setOnComplete(PlayNormal);
            } else {
                LeanTween.delayedCall(gameObject, TOTAL_MOVE_TIME, PlayNormal);
                audioSource.Stop();
            }
        }
    }

    void IGameplayAnim.Throw() {
        audioSource.Stop();
        // Plays Throw once at 1.5x speed; resetting throwTime lets FixingThrowAnimation bring back
        // idle about 1.5 s later.
        PlayAnim("Throw", false, 1.5f);
        throwTime = 0;
        isThrow = true;
    }

    void IGameplayAnim.BirdLanded(bool final) {
        isFinal = final;
    }

    void IGameplayAnim.Normal() {
        audioSource.Stop();

        // Idle_Tensed is picked while GameplayAnimReporter reports tension; returning when that
        // clip is already current keeps the loop from restarting from its first frame.
        var idle = WelrinorSingletonScene<GameplayAnimReporter>.Instance.IsTension ? "Idle_Tensed" : AnimName.PlayerAnimation.Idle[0];
        var currentAnim = GetCurrentAnimation();
        if (currentAnim == idle) {
            return;
        }
        PlayAnim(idle, true);
    }

    void IGameplayAnim.Win() {
        if (isWin == true) {
            return;
        }

        audioSource.Stop();

        isWin = true;
        isThrow = false;
        var anim = AnimName.PlayerAnimation.Win[0];
        // Character 1 plays the win clip at 0.8 speed and every other character at normal speed.
        PlayAnim(anim, true, me == CharacterTheme.PlrCharacter_1 ? 0.8f : 1);
    }

    void IGameplayAnim.WinOver() {

    }

    void IGameplayAnim.Lose() {
        isThrow = false;
        audioSource.Stop();
        // A loss plays the Continue clip in a loop.
        PlayAnim("Continue", true);
    }

    void IGameplayAnim.Continue() {
        PlayNormal();
    }

    void IGameplayAnim.GameOver() {
        if (isWin == true) {
            return;
        }
        Debug.Log("playing gameover");
        audioSource.Stop();
        // Waits 1 s before crying; the call is bound to gameObject, so OnDestroy cancels it, and
        // the null check covers the case where it still fires after destruction.
        LeanTween.delayedCall(gameObject, 1f, () => {
            if (this != null) {
                PlayAnim("GameOver_Crying", true, 1f);
            }
        });
    }

    void IGameplayAnim.Aim() {
        // The audio stops before the guards, so an aim sound is cut even when a win or a throw
        // blocks the new one.
        audioSource.Stop();
        if (isWin) {
            return;
        }
        if (isThrow) {
            return;
        }
        audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.aim, 0.5f, true);
        PlayAnim("Aim", true);
    }

    void IGameplayAnim.Special(SpecialState specialState) {
        // Each reaction plays once, as PlayAnim does not loop by default; the completion handler
        // then picks the next clip.
        switch (specialState) {
        case SpecialState.BirdRescued:
            PlayAnim("Happy_Penguin_Rescued");
            audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.birdRescured, 1f, false);
            break;
        case SpecialState.EnemyHit:
            PlayAnim("Happy_EnemyHit");
            break;
        case SpecialState.Combo:
            PlayAnim("Happy_Bubble_ComboHit");
            audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.bubbleCombo, 1f, false);
            break;
        case SpecialState.BubbleHit:
            PlayAnim("Happy_BubbleHit");
            break;
        case SpecialState.BubbleMiss:
            PlayAnim("Sad_BubbleMiss");
            break;
        }
    }

    #endregion
    #endregion

    private void SetAnimationState() {
        // Initializes without overwriting an existing skeleton; removing each handler before
        // adding it keeps a second call from subscribing twice.
        spineAnimation.Initialize(false);

        spineAnimationState = spineAnimation.AnimationState;
        spineAnimationState.Complete -= SpineAnimationState_Complete;
        spineAnimationState.Complete += SpineAnimationState_Complete;
        spineAnimationState.Event -= SpineAnimationState_Event;
        spineAnimationState.Event += SpineAnimationState_Event;
    }

    public BoneFollower GetBoneFollower() {
        return powerupPlace;
    }

    /// <summary>
    /// Sets the clip on track 0, replacing the current one; the time scale applies to the whole
    /// AnimationState and so stays for later clips until the next call changes it.
    /// </summary>
    private void PlayAnim(string animName, bool loop = false, float timeScale = 1) {
        if (isPlayingPowerUpAnimation) {
            return;
        }
        // Sets up the state if a callback comes before Start has done so.
        if (spineAnimationState == null) {
            SetAnimationState();
        }
        if (spineAnimationState != null && AnimCtrl.IsValidAnimation(spineAnimation, animName)) {
            spineAnimationState.SetAnimation(0, animName, loop);
            spineAnimationState.TimeScale = timeScale;
        } else {
            Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
        }
    }

    /// <summary>
    /// Queues the clip after the current one on track 0 with the given delay; unlike PlayAnim it
    /// ignores the power-up flag and does not set up a missing state.
    /// </summary>
    private void AddAnim(string animName, bool loop = false, float timeScale = 1, float delay = 0) {
        if (spineAnimationState != null && AnimCtrl.IsValidAnimation(spineAnimation, animName)) {
            spineAnimationState.AddAnimation(0, animName, loop, delay);
            spineAnimationState.TimeScale = timeScale;
        } else {
            Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
        }
    }

    private void SpineAnimationState_Complete(TrackEntry trackEntry) {

        // Reaction clips, the second idle name and the power-up clips all lead to animationCheck;
        // only the power-up clips also clear the flag that blocks PlayAnim.
        if (trackEntry.animation.name == "Happy_Penguin_Rescued" || trackEntry.animation.name == "Happy_EnemyHit" || trackEntry.animation.name == "Happy_Bubble_ComboHit" || trackEntry.animation.name == "Happy_BubbleHit" || trackEntry.animation.name == "Sad_BubbleMiss") {
            animationCheck();
        } else if (trackEntry.animation.name == AnimName.PlayerAnimation.Idle[1]) {
            animationCheck();
        } else if (trackEntry.animation.name == "Powerup-Throwing" || trackEntry.animation.name == "PickingPowerup" || trackEntry.animation.name == "Powerup-Throwing" + 4) {
            isPlayingPowerUpAnimation = false;
            animationCheck();
        }
    }

    private void SpineAnimationState_Event(TrackEntry trackEntry, Spine.Event e) {
        // The event names are chosen in the inspector; either of them starts the power-up
        // handling.
        if (e.Data.Name == spawnPowerUpEvent) {
            SpawnPowerUp();
        } else if (e.Data.Name == throwPowerUpEvent) {
            ThrowPowerUp();
        }
    }

    private SkeletonRenderer GetSkeletonRenderer() {
        return spineAnimation.GetComponent<SkeletonRenderer>();
    }

    private string GetBoneName() {
        return powerupBone;
    }

    public string GetCurrentAnimation() {
        // Reads the entry on track 0, so it needs a clip playing there.
        return spineAnimation.state.GetCurrent(0).animation.name;
    }

    /// <summary>
    /// While the game runs, returns to idle; after it ends, a landed final bird leads to Win and
    /// any other case to the crying loop.
    /// </summary>
    private void animationCheck() {
        if (!WelrinorSingletonScene<GameplayController>.Instance.gameEnded) {
            PlayNormal();
        } else if (isFinal) {
            if (this != null) {
                ((IGameplayAnim)this).Win();
            }
        } else {
            PlayAnim("GameOver_Crying", true);
        }
    }

    public void SetPowerupAnim(float speed = 1) {
        // Raising the flag first makes PlayAnim ignore requests until the power-up ends.
        isPlayingPowerUpAnimation = true;
        SpawnPowerUp();
    }

    private void SpawnPowerUp() {
        // Stops the follower's position tween, then passes its first child and powerUpZorder to
        // GameplayController.SetBoostBubble.
        powerupPlace.GetComponent<_TweenPosition>().enabled = false;
        WelrinorSingletonScene<GameplayController>.Instance.SetBoostBubble(powerupPlace.transform.GetChild(0), powerUpZorder);
        ThrowPowerUp();
    }

    private void ThrowPowerUp() {
        var tweenPos = powerupPlace.GetComponent<_TweenPosition>();
        tweenPos.enabled = true;
        // Tweens between two copies of the follower's current position for 0.5 s, then reports the
        // boost bubble loaded to GameplayController.
        tweenPos.Tween(new List<Vector3> { powerupPlace.transform.position, powerupPlace.transform.position }, false, 0.5f, () => {
            WelrinorSingletonScene<GameplayController>.Instance.BoostBubbleLoaded();
        });
        // After 0.05 s the loaded bubble, if any, gets rendering order 2.
        LeanTween.delayedCall(gameObject, 0.05f, () => {
            if (WelrinorSingletonScene<GameplayController>.Instance._loadedBubble != null) {
                WelrinorSingletonScene<GameplayController>.Instance._loadedBubble.UpdateRenderingOrder(2);
            }
        });
        // Clears the power-up block after 0.5 s; this call is not bound to gameObject, so
        // OnDestroy does not cancel it.
        LeanTween.delayedCall(0.5f, () => {
            isPlayingPowerUpAnimation = false;
        });
    }
}
