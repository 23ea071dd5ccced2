/*
 * Tests, run through the game host, that check the animations and sounds of the player's character
 * and the level's dragon, the spawners that hold them, a dying spider, and the difficulty profile
 * that sets a level's ball count. A test starts a game with EnterLevel, or with StartGame and then
 * Play. Play taps from the title through the map into the level and caches the gameplay
 * controller, the selected character and the spawned dragon. The test then fires a figure's events
 * through IGameplayAnim, advances simulated time with Host.Run, and reads the Spine animation name
 * and the audio clip now set.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Welrinor;
using Xunit;
using CodeStage.AntiCheat.ObscuredTypes;

public class FiguresTests : World
{
    /// <summary>
    /// Prefs key holding the profile's scores as a bracketed comma list. One test seeds it with
    /// "[-2,-2]" and expects "[-2,-2,0]" after one level.
    /// </summary>
    private const string ProfileKey = "WelrinorDifficultyProfiling.SkillPatternA";
    /// <summary>
    /// Play fills these three fields. The dragon stays null when no spawner in the scene holds an
    /// item.
    /// </summary>
    private GameplayController game;
    private CharacterItem character;
    private DragonItem dragon;

    /// <summary>Starts a saved game that has reached level and enters that level from the map.</summary>
    private void EnterLevel(int level)
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, level);
        Play(level);
    }

    private void Play(int level)
    {
        // Play starts with the title's PlayButton, so it must follow GameHost.Start or StartGame.
        // Each tap is asserted, so a missing button fails the test at that step.
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(GameHost.Tap("Level" + level));
        Assert.True(GameHost.Tap("PlayLevelButton"));
        game = GameplayController.Instance;
        character = LevelCharacterManager.Instance.selectedCharacter.item;
        // Array.Find returns the first spawner whose item is set, or null if none is. The ternary
        // turns that null into a null dragon, as on level 1.
        DragonItemSpawner spawner = System.Array.Find(Object.FindObjectsOfType<DragonItemSpawner>(), s => s.item != null);
        dragon = spawner != null ? spawner.item : null;
    }

    private static string Anim(Component figure)
    {
        return figure.GetComponent<SkeletonAnimation>().AnimationName;
    }

    private static WelrinorAudioSource Audio(Component figure)
    {
        return figure.GetComponent<WelrinorAudioSource>();
    }

    private static IGameplayAnim Events(Component figure)
    {
        // A direct cast, so a figure that does not implement IGameplayAnim throws
        // InvalidCastException here.
        return (IGameplayAnim)figure;
    }

    [Fact]
    public void LevelStartBringsInTheCharacterAndTheLevelsDragon()
    {
        // At level 20 the character is in its entry at once, while the dragon stays inactive until
        // later.
        EnterLevel(20);
        Assert.Equal(EnemyTheme.Minion_First, dragon.me);
        Assert.True(character.gameObject.activeSelf);
        Assert.Equal("Entry", Anim(character));
        Assert.False(dragon.gameObject.activeSelf);

        // Host.Run times add up: 1.5 s and then 2.5 s more put the idle checks 4 s after entering.
        Host.Run(1.5f);
        Assert.True(dragon.gameObject.activeSelf);
        Assert.Equal("Minion_Entry", Anim(dragon));
        Assert.Same(BaseManager.Instance.sfxMinions.entry, Audio(dragon).clip);

        Host.Run(2.5f);
        Assert.Equal("Idle", Anim(character));
        Assert.Equal(character.endPosition, character.transform.localPosition);
        Assert.Equal("Minion_Idle", Anim(dragon));
        Assert.Equal(dragon.endPosition, dragon.transform.localPosition);
        // GameHost.Show gives a text dump of the scene, in which each figure's clone name is
        // followed by its current animation.
        Assert.Contains("PlrCharacter_1(Clone) animation=Idle", GameHost.Show());
        Assert.Contains("Minion_First(Clone) animation=Minion_Idle", GameHost.Show());
    }

    [Fact]
    public void TheBossUsesItsOwnNamesAndSounds()
    {
        // Level 100 gives the Boss theme, so the animation names take the Boss_ prefix and the
        // sounds come from sfxBoss rather than sfxMinions.
        EnterLevel(100);
        Assert.Equal(EnemyTheme.Boss, dragon.me);
        Host.Run(1.5f);
        Assert.Equal("Boss_Entry", Anim(dragon));
        Assert.Same(BaseManager.Instance.sfxBoss.entry, Audio(dragon).clip);
        Host.Run(2.5f);
        Assert.Equal("Boss_Idle", Anim(dragon));

        // The boss's death loop follows its death; on a double-boss level the death is told after 1 s.
        Events(dragon).BirdLanded(true);
        Host.Run(0.1f);
        Assert.Equal("Boss_Die", Anim(dragon));
        Assert.Equal("Happy_EnemyHit", Anim(character));
        // 0.1 s plus 1.1 s puts this check 1.2 s after the landing, past the 1 s delay, so the
        // death loop has begun.
        Host.Run(1.1f);
        Assert.Equal("Boss_Die_Ctd", Anim(dragon));
        Assert.True(game.isBossDeathAnimationStart);
        // A throw during the death loop leaves it playing.
        Events(dragon).Throw();
        Assert.Equal("Boss_Die_Ctd", Anim(dragon));
    }

    [Fact]
    public void CharacterPlaysEachEventAndReturnsToIdle()
    {
        EnterLevel(1);
        // Level 1 has no dragon, which is why only the character is exercised here.
        Assert.Null(dragon);
        Host.Run(3f);
        IGameplayAnim events = Events(character);

        events.Aim();
        Assert.Equal("Aim", Anim(character));
        Assert.Same(BaseManager.Instance.sfxCharacter.aim, Audio(character).clip);
        // The Aim that follows a Throw does not cut it short: the throw keeps playing, then gives
        // way to Idle within 1.6 s.
        events.Throw();
        events.Aim();
        Assert.Equal("Throw", Anim(character));
        Host.Run(1.6f);
        Assert.Equal("Idle", Anim(character));

        var oneShots = new Dictionary<SpecialState, string>
        {
            { SpecialState.BirdRescued, "Happy_Penguin_Rescued" }, { SpecialState.EnemyHit, "Happy_EnemyHit" },
            { SpecialState.Combo, "Happy_Bubble_ComboHit" }, { SpecialState.BubbleHit, "Happy_BubbleHit" },
            { SpecialState.BubbleMiss, "Sad_BubbleMiss" },
        };
        // Each one-shot is checked on its own and has to return to Idle within 1.1 s, so the
        // dictionary's order does not matter.
        foreach (var oneShot in oneShots)
        {
            events.Special(oneShot.Key);
            Assert.Equal(oneShot.Value, Anim(character));
            Host.Run(1.1f);
            Assert.Equal("Idle", Anim(character));
        }

        // With few balls left the idle is tense.
        game.remainBubbleShoot = GameplayAnimReporter.TENSION_BALLS;
        // With the count exactly at TENSION_BALLS, the test expects the idle that follows the
        // one-shot to be the tense one.
        events.Special(SpecialState.BubbleMiss);
        Host.Run(1.1f);
        Assert.Equal("Idle_Tensed", Anim(character));

        // Lose shows Continue. Continuing restores the tense idle, because the ball count has not
        // changed.
        events.Lose();
        Assert.Equal("Continue", Anim(character));
        game.GameContinued();
        Assert.Equal("Idle_Tensed", Anim(character));

        game.GameOverAfterContinue();
        Host.Run(1.1f);
        Assert.Equal("GameOver_Crying", Anim(character));
        // The lost level's score went to the difficulty profile.
        Assert.Single(WelrinorDifficultyProfiling.Instance.SkillSet);
    }

    [Fact]
    public void CharacterWinsOnceAndAOneShotEndingTheFinalLevelTurnsToWin()
    {
        EnterLevel(1);
        Host.Run(3f);
        IGameplayAnim events = Events(character);

        // A combo one-shot that finishes while gameEnded is set gives way to Win instead of Idle.
        events.BirdLanded(true);
        events.Special(SpecialState.Combo);
        game.gameEnded = true;
        Host.Run(1.1f);
        Assert.Equal("Win", Anim(character));

        // Once Win is showing, a later GameOver or Aim does not replace it.
        events.GameOver();
        events.Aim();
        Host.Run(1.1f);
        Assert.Equal("Win", Anim(character));
    }

    [Fact]
    public void DragonPlaysEachEventAndReturnsToIdle()
    {
        EnterLevel(20);
        Host.Run(4f);
        IGameplayAnim events = Events(dragon);

        // BirdLanded(false) is a hit, not a death. The dragon plays Minion_Hit, the character
        // reacts with Happy_EnemyHit, and the dragon idles again after 1.1 s.
        events.BirdLanded(false);
        Host.Run(0.1f);
        Assert.Equal("Minion_Hit", Anim(dragon));
        Assert.Equal("Happy_EnemyHit", Anim(character));
        Host.Run(1.1f);
        Assert.Equal("Minion_Idle", Anim(dragon));

        events.Special(SpecialState.BubbleMiss);
        Assert.Equal("Minion_Bubble_Miss", Anim(dragon));
        // A miss by the player makes the dragon play its miss with the minions' happy sound.
        Assert.Same(BaseManager.Instance.sfxMinions.happy, Audio(dragon).clip);
        Host.Run(1.1f);
        Assert.Equal("Minion_Idle", Anim(dragon));
        events.Special(SpecialState.BubbleHit);
        Assert.Equal("Minion_Bubble_Hit", Anim(dragon));
        Host.Run(1.1f);
        Assert.Equal("Minion_Idle", Anim(dragon));

        events.Aim();
        Assert.Equal("Minion_Aim", Anim(dragon));
        // Lose puts the dragon on its continue with the gContinue sound. After
        // GameOverAfterContinue it plays Minion_Happy with the win sound.
        events.Lose();
        Assert.Equal("Minion_Continue", Anim(dragon));
        Assert.Same(BaseManager.Instance.sfxMinions.gContinue, Audio(dragon).clip);
        game.GameContinued();
        Assert.Equal("Minion_Idle", Anim(dragon));
        game.GameOverAfterContinue();
        Assert.Equal("Minion_Happy", Anim(dragon));
        Assert.Same(BaseManager.Instance.sfxMinions.win, Audio(dragon).clip);

        // A minion has no death loop: it stays on its death and a throw no longer brings back the idle.
        events.BirdLanded(true);
        Host.Run(0.6f);
        Assert.Equal("Minion_Die", Anim(dragon));
        // The test expects the boss-death flag to be set by a minion's death too.
        Assert.True(game.isBossDeathAnimationStart);
        events.Throw();
        Host.Run(1.1f);
        Assert.Equal("Minion_Die", Anim(dragon));
    }

    [Fact]
    public void DragonFallsBackToIdleForAMissingAnimation_AndStopsWhenIdleIsMissingToo()
    {
        EnterLevel(20);
        Host.Run(4f);
        // A skeleton asset that lists only Minion_Idle and Minion_Aim, each 1 s long, so every
        // other animation name the dragon asks for is missing.
        var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        data.onlyListedAnimations = true;
        data.durations["Minion_Idle"] = 1f;
        data.durations["Minion_Aim"] = 1f;
        dragon.GetComponent<SkeletonAnimation>().skeletonDataAsset = data;

        Events(dragon).Aim();
        // Minion_Bubble_Hit is not in the asset, so the dragon falls back to Minion_Idle.
        Events(dragon).Special(SpecialState.BubbleHit);
        Assert.Equal("Minion_Idle", Anim(dragon));

        Events(dragon).Aim();
        // With the idle removed as well, the hit finds neither animation and the dragon stays on
        // Minion_Aim.
        data.durations.Remove("Minion_Idle");
        Events(dragon).Special(SpecialState.BubbleHit);
        Assert.Equal("Minion_Aim", Anim(dragon));
    }

    [Fact]
    public void OnASecondWitchAttackTheCharacterIsShownAtOnceAndTheDragonEntersWithoutDelay()
    {
        // Set before entering, so the level sees it from the start. The character appears already
        // in place and idle, and the dragon's entry begins at once and idles after 1 s instead of
        // 4.
        LevelSelectController.IsSecondWitchAttack = true;
        EnterLevel(20);

        Assert.True(character.gameObject.activeSelf);
        Assert.Equal(character.endPosition, character.transform.localPosition);
        Assert.Equal("Idle", Anim(character));
        Assert.Equal("Minion_Entry", Anim(dragon));
        Host.Run(1f);
        Assert.Equal("Minion_Idle", Anim(dragon));
    }

    [Fact]
    public void SpawnersKeepTheirFigureUntilFreed()
    {
        EnterLevel(20);
        CharacterItemSpawner characters = LevelCharacterManager.Instance.selectedCharacter;
        DragonItemSpawner dragons = dragon.GetComponentInParent<DragonItemSpawner>();
        // While a spawner holds its figure, Spawn returns that same figure, and just one
        // CharacterItem exists under the character spawner.
        Assert.Same(character, characters.Spawn());
        Assert.Same(dragon, dragons.Spawn());
        Assert.Single(characters.GetComponentsInChildren<CharacterItem>(true));

        characters.Free();
        dragons.Free();
        // One frame lets Free's destruction take effect.
        Host.Frame();
        // Uses == instead of Assert.Null, because a destroyed Unity object equals null only
        // through UnityEngine.Object's overloaded operator; the C# reference itself is still set.
        Assert.True(character == null && dragon == null);
        CharacterItem newCharacter = characters.Spawn();
        Assert.NotNull(newCharacter);
        Assert.NotSame(character, newCharacter);
        // After Free, the dragon spawner builds a new minion of the level's theme.
        Assert.Equal(EnemyTheme.Minion_First, dragons.Spawn().me);
    }

    [Fact]
    public void TheCharacterHandsTheBoostBubbleOverOnItsSpineEvent()
    {
        EnterLevel(1);
        Host.Run(3f);
        // Sets the private event name by reflection, so that raising a Spine event named "spawn"
        // triggers the hand-over of the loaded bubble.
        typeof(CharacterItem).GetField("spawnPowerUpEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(character, "spawn");
        // The first child of the bone follower stands for the character's hand.
        Transform hand = character.GetBoneFollower().transform.GetChild(0);

        character.GetComponent<SkeletonAnimation>().AnimationState.RaiseEvent(0, "spawn");
        // When the event fires, the loaded bubble goes to the hand with rendering order 11. After
        // 0.6 s it is back at its loading place with order 2.
        Assert.Same(hand, game._loadedBubble.holder);
        Assert.Equal(11, game._loadedBubble.renderingOrder);
        Host.Run(0.6f);
        Assert.Same(game.loadedBubblePlace, game._loadedBubble.holder);
        Assert.Equal(2, game._loadedBubble.renderingOrder);
    }

    [Fact]
    public void ADeadSpiderFallsWalksOffTheNearerSideAndIsDestroyed()
    {
        EnterLevel(1);
        // A spider built by hand, with the renderer and skeleton that SpiderDeath works on.
        GameObject spider = new GameObject("Spider");
        spider.transform.position = new Vector3(1f, 2f, 0f);
        spider.AddComponent<MeshRenderer>();
        spider.AddComponent<SkeletonAnimation>();
        // Sets the private fall curve by reflection to a linear curve from 0 to 1, so the fall
        // does not depend on any asset.
        typeof(SpiderDeath).GetField("flyCurve", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(spider.AddComponent<SpiderDeath>(), new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
        // After one frame the spider is falling and is drawn at sorting order 25.
        Host.Frame();
        Assert.Equal("fall", Anim(spider.transform));
        Assert.Equal(25, spider.GetComponent<MeshRenderer>().sortingOrder);

        Host.Run(2.05f);
        // The precision 1 compares after rounding to one decimal place, which allows for frame
        // steps in the fall.
        Assert.Equal(-2.8f, spider.transform.position.y, 1);
        Assert.Equal("walk", Anim(spider.transform));
        // Starting from x = 1, the spider walks off flipped on X, now drawn at sorting order -1.
        Assert.True(spider.GetComponent<SkeletonAnimation>().Skeleton.FlipX);
        Assert.Equal(-1, spider.GetComponent<MeshRenderer>().sortingOrder);

        Host.Run(1.1f);
        // == null is needed for the same reason as above: the spider is destroyed, while the C#
        // reference is still set.
        Assert.True(spider == null);
    }

    [Fact]
    public void ALevelsBallsFollowTheProfileAndItsEndAddsAScore()
    {
        // StartGame comes before the prefs are seeded, and Play comes after, so the level reads
        // the two weak scores when it loads.
        StartGame();
        ObscuredPrefs.SetString(ProfileKey, "[-2,-2]");
        Play(1);
        // Level 1: 27 balls, 20 on average; a very weak player gets 20 * 8..16 * 0.01 more.
        Assert.InRange(game.remainBubbleShoot, 29, 30);

        // Taking 20 balls off the count and showing the win menu ends the level. The stored list
        // is expected to gain a 0.
        game.remainBubbleShoot -= 20;
        GameSceneController.Instance.ShowWinMenu(true);
        Assert.Equal("[-2,-2,0]", ObscuredPrefs.GetString(ProfileKey));
    }

    [Fact]
    public void TheProfileKeepsTheLast100ScoresAndWeighsNewerOnesMore()
    {
        StartGame();
        Play(1);
        var profile = WelrinorDifficultyProfiling.Instance;
        // Balls used against 20 on average: 23 (+15 %), 21 (+5 %), 20, 19 (-5 %), 18 (-10 %), 17 (-15 %).
        foreach (int used in new[] { 23, 21, 20, 19, 18, 17 })
        {
            // The arguments are the level's average and the balls used. The expected set shows
            // that both 18 (-10 %) and 17 (-15 %) give 2, so the score stops at 2.
            profile.AddCurrentLevelSkill(20, used);
        }
        Assert.Equal(new[] { -2, -1, 0, 1, 2, 2 }, profile.SkillSet);

        // 6 + 95 = 101 scores. With a cap of 100, the oldest, the -2, is dropped, so the saved
        // list starts at -1 and ends with 95 zeros.
        for (int i = 0; i < 95; i++)
        {
            profile.AddCurrentLevelSkill(20, 20);
        }
        Assert.Equal(100, profile.SkillSet.Count);
        // A new int[95] joins to 95 zeros, which matches the 95 average levels just added.
        Assert.Equal("[-1,0,1,2,2," + string.Join(",", new int[95]) + "]", ObscuredPrefs.GetString(ProfileKey));

        // Oldest first: a weak score behind two normal ones averages out to normal (0 to 200 * 4 * 0.015 = 12
        // balls), in front of them to weak (200 * 5..9 * 0.013 = 13 to 23.4).
        profile.SkillSet = new Queue<int>(new[] { -2, 0, 0 });
        Assert.InRange(profile.GetProfilingBalls(200), 0, 12);
        profile.SkillSet = new Queue<int>(new[] { 0, 0, -2 });
        Assert.InRange(profile.GetProfilingBalls(200), 13, 23);
    }
}
