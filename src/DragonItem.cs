/*
 * Animates one enemy through the IGameplayAnim callbacks, with boss or minion animation names and
 * sounds chosen in Awake. GameStarting tweens it from startPosition to endPosition while the entry
 * animation plays, then it settles into idle. BirdLanded plays a hit, or on the final hit the
 * death sequence, which sets isBossDeathAnimationStart on GameplayController after timed waits. A
 * Spine Complete handler returns hit and bubble animations to idle, and PlayNormal will not switch
 * to idle until the entry has finished.
 */
using Welrinor;
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using Google2u;

public class DragonItem : MonoBehaviour, IGameplayAnim
{
    [SerializeField]
    private SkeletonAnimation spineAnimation;
    public EnemyTheme me;
    public Vector3 startPosition = Vector3.zero;
    public Vector3 endPosition = Vector3.zero;
    /// <summary>
    /// Duration of the entry move, taken from the entry animation's length minus error, so a
    /// 3.2-second entry animation gives a 2.2-second move.
    /// </summary>
    private float totalMoveTime = 1.9f;
    private AnimName.EnemyAnimation enemyAnimation;
    private Spine.AnimationState spineAnimationState;
    private float hitDuration = 1f;
    private bool isHit;
    private bool isEntered;
    private bool isDead;
    private float hitTime;
    private float error = 1f;
    private WelrinorAudioSource audioSource;
    private BaseManager.SFXEnemy enemyAudio;

    public float idleTimeScale;
    public float hitTimeScale;
    public float sadTimeScale;
    public float happyTimeScale;

    /// <summary>
    /// Every case returns zero, so the first wait in BirdLandedCor is zero seconds for all themes.
    /// </summary>
    private float HitAnimDelay
    {
        get
        {
            switch (me)
            {
                case EnemyTheme.Boss: return 0;
                case EnemyTheme.Minion_Second: return 0;
                case EnemyTheme.Minion_First: return 0;
                default: return 0;                    
            }
        }
    }

    /// <summary>
    /// Two seconds for the three listed themes and zero for any other; the death waits use
    /// fractions of it, 0.5 or 1 second for those themes.
    /// </summary>
    private float DieAnimDelay
    {
        get
        {
            switch (me)
            {
                case EnemyTheme.Boss: return 2f;
                case EnemyTheme.Minion_Second: return 2f;
                case EnemyTheme.Minion_First: return 2f;
                default: return 0;
            }
        }
    }

    void Awake()
    {
        if (startPosition != Vector3.zero)
        {
            transform.localPosition = startPosition;
        }
        audioSource = GetComponent<WelrinorAudioSource>();
        // The dragon stays inactive until the tween in GameStarting starts and activates it.
        gameObject.SetActive(false);
        if (me == EnemyTheme.Boss)
        {
            enemyAnimation = new AnimName.BossAnimation();
            enemyAudio = WelrinorSingletonSafe<BaseManager>.Instance.sfxBoss;
        }
        else
        {
            enemyAnimation = new AnimName.MinionAnimation();
            enemyAudio = WelrinorSingletonSafe<BaseManager>.Instance.sfxMinions;
        }
    }

    void Start()
    {
        totalMoveTime = spineAnimation.GetAnimationDuration(enemyAnimation.Entry) - error;
    }

    void Update()
    {
        FixingHitAnimation();
    }

    /// <summary>
    /// A fallback that returns to idle once hitDuration has passed since the hit. However, isHit is
    /// never set to true.
    /// </summary>
    private void FixingHitAnimation()
    {
        if (!isHit)
        {
            return;
        }

        if (hitTime < hitDuration)
        {
            hitTime += Time.deltaTime;
        }
        else if (hitTime > hitDuration)
        {
            PlayNormal();
            isHit = false;
        }
    }

    private void DragTheBodyOut()
    {
        // Moves the body back to startPosition over DieAnimDelay plus 0.2, which is 2.2 seconds
        // for the listed themes.
        LeanTween.moveLocal(gameObject, startPosition, DieAnimDelay + .2f);
    }

    protected void OnDestroy()
    {
        // The Complete handler is detached and tweens cancelled, so neither calls into a destroyed
        // dragon.
        if (spineAnimationState != null)
        {
            spineAnimationState.Complete -= SpineAnimationState_Complete;
        }
        LeanTween.cancel(gameObject);
    }

    #region IGameplayAnim Methods

    void IGameplayAnim.GameStarting()
    {
        gameObject.transform.localPosition = startPosition;
        // Start runs only once the tween shows the dragon, so the first entry takes its move time
        // from the entry animation here.
        totalMoveTime = spineAnimation.GetAnimationDuration(enemyAnimation.Entry) - error;
        // The entry waits 1.5 seconds; on a second witch attack it moves in over one second with
        // no wait.
        float delay = 1.5f;
        if (LevelSelectController.IsSecondWitchAttack)
        {
            totalMoveTime = 1f;
            delay = 0f;
        }
            LeanTween.moveLocal(gameObject, endPosition, totalMoveTime).setDelay(delay)
            .setOvershoot(0.5f).setEase(LeanTweenType.linear)
            .setOnStart(() =>
            {
                // Activation and the entry animation happen when the tween actually starts, after
                // its delay.
                PlayAnim(enemyAnimation.Entry, true);
                gameObject.SetActive(true);
                audioSource.Play(enemyAudio.entry, hitLimit: true);
            })
            .setOnComplete(() =>
            {
                audioSource.Stop();
                // From here on, isEntered lets PlayNormal switch to idle.
                isEntered = true;
                PlayNormal();
            });
    }

    private void PlayNormal()
    {
        // A destroyed component compares equal to null, and an idle requested before the entry
        // ends is ignored so it cannot cut the entry short.
        if (this != null && isEntered)
        {
            (this as IGameplayAnim).Normal();
        }
    }

    private void SpawnDeathPrefab()
    {
        GameObject deathEffectObject = Instantiate(WelrinorSingletonSafe<SpriteLoader>.Instance.effects.DragonDeathEffect);
        deathEffectObject.transform.SetParent(transform, false);
    }

    void IGameplayAnim.Throw()
    {
        // After the final hit, a throw no longer returns the dragon to idle.
        if (isDead == false)
        {
            PlayNormal();
        }
    }

    void IGameplayAnim.BirdLanded(bool final)
    {
        StartCoroutine(BirdLandedCor(final));
    }

    private IEnumerator BirdLandedCor(bool final)
    {
        yield return new WaitForSeconds(HitAnimDelay);

        if (final)
        {
            WelrinorQuestManager.Instance.KilledDragon(me);
            PlayAnim(enemyAnimation.Die, timeScale: hitTimeScale);
            WelrinorSingletonScene<GameplayAnimReporter>.Instance.SpecialAnim(SpecialState.EnemyHit);

            if (!string.IsNullOrEmpty(enemyAnimation.Die_Ctd))
            {
                // Queued to loop after the die animation; AddAnim relies on the PlayAnim call
                // above having created the animation state.
                AddAnim(enemyAnimation.Die_Ctd, loop: true);
            }

            // With DieAnimDelay at 2, a minion on a double-boss level waits 0.5 s, plays the die
            // sound, waits 1 s more and is dragged out. A boss on a double-boss level waits 1 s;
            // every other case waits 0.5 s and stays in place. Each case then sets the flag.
            if (me == EnemyTheme.Minion_First || me == EnemyTheme.Minion_Second)
            {
                if (GlobalData.IsDragonDoubleBossLevel())
                {
                    yield return new WaitForSeconds(DieAnimDelay/4f);
                    audioSource.PlayOneShot(enemyAudio.die);
                    yield return new WaitForSeconds(DieAnimDelay/2f);
                    DragTheBodyOut();
                    WelrinorSingletonScene<GameplayController>.Instance.isBossDeathAnimationStart = true;
                }
                else
                {
                    yield return new WaitForSeconds(DieAnimDelay/4f);
                    audioSource.PlayOneShot(enemyAudio.die);
                    WelrinorSingletonScene<GameplayController>.Instance.isBossDeathAnimationStart = true;
                }
            }
            else
            {
                if (GlobalData.IsDragonDoubleBossLevel())
                {
                    yield return new WaitForSeconds(DieAnimDelay/2f);
                    audioSource.PlayOneShot(enemyAudio.die);
                    WelrinorSingletonScene<GameplayController>.Instance.isBossDeathAnimationStart = true;
                }
                else
                {

                    yield return new WaitForSeconds(DieAnimDelay/4f);
                    audioSource.PlayOneShot(enemyAudio.die);
                    WelrinorSingletonScene<GameplayController>.Instance.isBossDeathAnimationStart = true;
                }

            }
        }
        else
        {
            PlayAnim(enemyAnimation.Hit, timeScale: hitTimeScale);
            WelrinorSingletonScene<GameplayAnimReporter>.Instance.SpecialAnim(SpecialState.EnemyHit);
            audioSource.PlayOneShot(enemyAudio.hit);
        }
        // isDead is set only after the waits, so until then Throw and the Complete handler still
        // treat the dragon as alive.
        isDead = final;
    }

    void IGameplayAnim.Normal()
    {
        // Track 0 carries every animation this class plays; returning while idle is current avoids
        // restarting the looping idle.
        var currentState = spineAnimation.state.GetCurrent(0);
        if (currentState.animation.name == enemyAnimation.Idle)
        {
            return;
        }
        audioSource.Stop();
        PlayAnim(enemyAnimation.Idle, true, timeScale: idleTimeScale);
    }

    void IGameplayAnim.Win()
    {
    }

    void IGameplayAnim.WinOver()
    {
    }

    void IGameplayAnim.Lose()
    {
        // On a loss the enemy loops its Continue animation at happyTimeScale and plays the
        // continue sound.
        PlayAnim(enemyAnimation.Continue, true, timeScale: happyTimeScale);
        audioSource.Play(enemyAudio.gContinue, hitLimit: false);
    }

    void IGameplayAnim.Continue()
    {
        (this as IGameplayAnim).Normal();
    }

    void IGameplayAnim.GameOver()
    {
        PlayAnim(enemyAnimation.Happy, true, timeScale: happyTimeScale);
        audioSource.Play(enemyAudio.win, hitLimit: true);
    }

    void IGameplayAnim.Aim()
    {
       PlayAnim(enemyAnimation.Aim, true, timeScale: happyTimeScale);
    }

    void IGameplayAnim.Special(SpecialState specialState)
    {
        switch (specialState)
        {
            case SpecialState.BubbleHit:
                // These play once; the Complete handler then returns the dragon to idle.
                PlayAnim(enemyAnimation.Bubble_Hit);
                break;
            case SpecialState.BubbleMiss:
                PlayAnim(enemyAnimation.Bubble_Miss);
                audioSource.Play(enemyAudio.happy, hitLimit: true);
                break;
        }
    }

    #endregion

    #region Private AnimationMethods

    private void SetAnimationState()
    {
        spineAnimation.Initialize(false);
        spineAnimationState = spineAnimation.AnimationState;
        if (spineAnimationState != null)
        {
            // Removing before adding keeps a single Complete subscription if the state is set up
            // again.
            spineAnimationState.Complete -= SpineAnimationState_Complete;
            spineAnimationState.Complete += SpineAnimationState_Complete;
        }
    }

    private void PlayAnim(string animName, bool loop = false, float timeScale = 1f)
    {
        // The state is created lazily on the first play, because Awake and Start do not set it.
        if (spineAnimationState == null)
        {
            SetAnimationState();
        }

        if (spineAnimationState != null && spineAnimation.IsValidAnimation(animName))
        {
            spineAnimationState.SetAnimation(0, animName, loop);
            // TimeScale belongs to the whole AnimationState, so the most recent call's scale
            // governs all playback on it.
            spineAnimationState.TimeScale = timeScale;
                
        }
        else
        {
            Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
            // Falls back to idle, unless idle itself is the invalid one.
            if (animName != enemyAnimation.Idle) PlayAnim(enemyAnimation.Idle);
        }
    }

    private void AddAnim(string animName, bool loop = false, float timeScale = 1f, float delay = 0f)
    {
        // Unlike PlayAnim, this does not create the state, so an earlier PlayAnim call is
        // required.
        if (spineAnimationState != null && spineAnimation.IsValidAnimation(animName))
        {
            spineAnimationState.AddAnimation(0, animName, loop, delay);
            spineAnimationState.TimeScale = timeScale;

        }
        else
        {
            Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
        }
    }

    #endregion

    #region Conditional Behavior
    private void SpineAnimationState_Complete(TrackEntry trackEntry)
    {
        // A finished Hit on a dragon not yet marked dead returns it to idle. Die completions are
        // ignored, so the queued Die_Ctd loop keeps playing.
        if (trackEntry.animation.name == enemyAnimation.Bubble_Hit || trackEntry.animation.name == enemyAnimation.Bubble_Miss)
        {
            PlayNormal();
        }
        else if (trackEntry.animation.name == enemyAnimation.Hit && !isDead)
        {
            PlayNormal();
        }
    }

    #endregion

    private string GetAnimName()
    {
        if (spineAnimation != null)
        {
            return spineAnimation.AnimationName;
        }
        return string.Empty;
    }
}
