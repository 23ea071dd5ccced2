/*
 * Tests for the daily quest: how it is created and kept, how gameplay advances its task counters,
 * what its popup shows, and how its gift is claimed. Store plants a quest by writing its JSON
 * under the manager's active-quest key and calling Initialize so the manager reads it back as on a
 * resume. Shown and Text look only inside an active WelrinorQuestUI, so they find nothing while
 * the popup is closed. Counters are read from ActiveQuest's tasks in the order they were stored.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using Object = UnityEngine.Object;

public class QuestsTests : World
{
    /// <summary>
    /// Prefs key of the saved active quest; tests write raw serialized quests there.
    /// </summary>
    private const string PP_QUEST = "WelrinorQuestManager.PP_KEY_ACTIVE_QUEST";

    private static WelrinorQuest Quest
    {
        get { return WelrinorQuestManager.Instance.ActiveQuest; }
    }

    private static WelrinorQuestTask Task(WelrinorQuestType type, object identifier, int endCounter, int counter = 0)
    {
        // The identifier is kept as text, so an enum gives its name (BoostType.Bomb gives "Bomb")
        // and a number its digits.
        return new WelrinorQuestTask { type = type, identifier = identifier.ToString(), endCounter = endCounter, counter = counter };
    }

    /// <summary>A saved quest of this window with these tasks and 10 gems as its gift, read back as on a resume.</summary>
    private static WelrinorQuest Store(params WelrinorQuestTask[] tasks)
    {
        // The gift is fixed at 10 gems, which the claim test adds to the start gems.
        var quest = new WelrinorQuest { tasks = tasks.ToList(), reward = new GiftManager.GiftReward(GiftManager.GiftType.GEMS, 10, ReasonLabel.QuestGift) };
        ObscuredPrefs.SetString(PP_QUEST, WelrinorJsonConvert.Serialize(quest));
        WelrinorQuestManager.Instance.Initialize();
        return quest;
    }

    private static void OpenQuests()
    {
        // From the menu, Play is tapped first to reach the map, where the quest button lives.
        if (!Constants.Levels.IsMap())
        {
            Assert.True(GameHost.Tap("PlayButton"));
        }
        Assert.True(GameHost.Tap("QuestButton"));
    }

    /// <summary>A shown object of the quest popup.</summary>
    private static GameObject Shown(string name)
    {
        // Requiring activeInHierarchy and a quest popup parent keeps hidden objects and same-named
        // objects elsewhere from matching; null means not shown, which the claim asserts rely on.
        return Host.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy && go.GetComponentInParent<WelrinorQuestUI>() != null);
    }

    private static string Text(string path)
    {
        // A path is one object name, optionally followed by one child name after a slash; without
        // a slash the object's own Text is read.
        string[] names = path.Split('/');
        Transform t = Shown(names[0]).transform;
        return (names.Length > 1 ? t.Find(names[1]) : t).GetComponent<Text>().text;
    }

    [Fact]
    public void QuestButtonShowsEachTaskWithItsProgressTheRewardAndTheCountdown()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 240);
        // Task 1 is at 50 of 200 with identifier 1, shown with the yellow icon; task 2 is
        // untouched and task 3 is already complete at 1 of 1.
        Store(Task(WelrinorQuestType.BUBBLE, 1, 200, 50), Task(WelrinorQuestType.BOOST, BoostType.Bomb, 2), Task(WelrinorQuestType.DRAGON, EnemyTheme.Boss, 1, 1));
        OpenQuests();

        Assert.Equal("Pop 200 yellow bubbles", Text("QuestTask1/Mission"));
        Assert.Equal("50/200", Text("QuestTask1/Progress"));
        // 50 of 200 gives a fill of 0.25, compared to 3 decimals.
        Assert.Equal(0.25f, Shown("QuestTask1").GetComponentInChildren<ProgressBar_Controller>().fill.fillAmount, 3);
        Assert.Equal("Yellow", Shown("QuestTask1").transform.Find("Icon").GetComponent<Image>().sprite.name);
        Assert.Equal("Use 2 Bomb boost", Text("QuestTask2/Mission"));
        Assert.Equal("0/2", Text("QuestTask2/Progress"));
        Assert.Equal("Defeat 1 Boss at level 200", Text("QuestTask3/Mission"));
        Assert.Equal("Completed", Text("QuestTask3/Progress"));
        Assert.Equal(1f, Shown("QuestTask3").GetComponentInChildren<ProgressBar_Controller>().fill.fillAmount);
        Assert.Equal("10", Text("RewardQuantity"));
        Assert.Equal("Gem", Shown("RewardIcon").GetComponent<Image>().sprite.name);
        Assert.Equal("Ends in ", Text("Footer"));
        Assert.Equal(Quest.GetTimeRemaining().ToWelrinorString(), Text("QuestTime"));
        // The claim button stays hidden while the bomb task is unfinished.
        Assert.Null(Shown("ClaimButton"));

        // The info button of the first task opens its description, found in the dump GameHost.Show
        // returns.
        Assert.True(GameHost.Tap("QuestInfo1"));
        Assert.Contains("descriptionTxt text=\"Pop 200 yellow bubbles in any level.\"", GameHost.Show());
    }

    [Fact]
    public void ANewQuestHasOneToThreeTasksInTodaysWindowAndASecondStartKeepsIt()
    {
        StartGame();
        WelrinorQuest quest = Quest;
        Assert.InRange(quest.tasks.Count, 1, 3);
        Assert.True(quest.IsActive());
        // The window ends at 4 o'clock and lasts exactly 24 hours.
        Assert.Equal(4, quest.end.Hour);
        Assert.Equal(TimeSpan.FromHours(24), quest.end - quest.start);
        string saved = ObscuredPrefs.GetString(PP_QUEST);
        // The saved JSON matches the active quest, so a second start that reads it must produce
        // the same serialization.
        Assert.Equal(WelrinorJsonConvert.Serialize(quest), saved);

        Host.Quit();
        StartGame();
        Assert.Equal(saved, WelrinorJsonConvert.Serialize(Quest));
    }

    [Fact]
    public void AQuestOfAPassedWindowIsReplacedOnTheNextStart()
    {
        StartGame();
        // Moving both ends back two days puts the quest's window in the past; its counter of 150
        // must not survive the replacement.
        WelrinorQuest old = new WelrinorQuest { tasks = { Task(WelrinorQuestType.BUBBLE, 1, 200, 150) } };
        old.start = old.start.AddDays(-2);
        old.end = old.end.AddDays(-2);
        Host.Quit();
        // Written after Quit and flushed with Save, so the next start reads it.
        ObscuredPrefs.SetString(PP_QUEST, WelrinorJsonConvert.Serialize(old));
        PlayerPrefs.Save();

        StartGame();
        Assert.True(Quest.IsActive());
        Assert.True(Quest.end > DateTime.Now);
        Assert.DoesNotContain(Quest.tasks, task => task.counter > 0);
    }

    [Fact]
    public void BurstsKillsAndWinsAdvanceTheirOwnTasks()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 3);
        // A score of 1000000 on level 1 makes the win count for the stars task, which reaches 3.
        LevelPlayerPrefs.SetScore(1, 1000000);
        Store(Task(WelrinorQuestType.BUBBLE, 2, 200), Task(WelrinorQuestType.STARS, WelrinorQuestType.STARS, 25), Task(WelrinorQuestType.DRAGON, EnemyTheme.Boss, 1));
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(GameHost.Tap("Level1"));
        Assert.True(GameHost.Tap("PlayLevelButton"));
        Host.Run(1f);

        // The spawner gets three empty textures and one frame to start, so the burst calls can run
        // outside a level's own setup.
        var bursts = Make.Add<BubblePfxSpawner>("BubblePfxSpawner");
        Dialogs.Set(bursts, "bubbleBurstTextures", new Texture[3]);
        Host.Frame();
        bursts.SpawnColoredParticleEffect(1, Vector3.zero);
        bursts.SpawnColoredParticleEffect(0, Vector3.zero);
        Kill(EnemyTheme.Minion_First);
        GameSceneController.Instance.ShowWinMenu(true);

        // One burst advances the bubble task, the win adds 3 stars, and a minion kill leaves the
        // boss task at 0.
        Assert.Equal(new[] { 1, 3, 0 }, Quest.tasks.Select(task => task.counter));
        Kill(EnemyTheme.Boss);
        Assert.True(Quest.tasks[2].IsCompleted());
    }

    /// <summary>The scene's dragon of that theme enters and dies of the final bird, as in a dragon level.</summary>
    private static void Kill(EnemyTheme theme)
    {
        // Spawns the dragon of the first spawner whose theme matches, lets it enter for 2 seconds,
        // then lands the final bird so it dies, with one frame to process the kill.
        IGameplayAnim dragon = Object.FindObjectsOfType<DragonItemSpawner>().First(spawner => spawner.me == theme).Spawn();
        dragon.GameStarting();
        Host.Run(2f);
        dragon.BirdLanded(true);
        Host.Frame();
    }

    [Fact]
    public void UsingABoostInTheGameAdvancesItsTask()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 10);
        Store(Task(WelrinorQuestType.BOOST, BoostType.Bomb, 2), Task(WelrinorQuestType.BOOST, BoostType.Magic, 1));
        // One bomb is granted so the boost dialog has one to use.
        BoostManager.Instance.AddBoost(BoostType.Bomb);
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(GameHost.Tap("Level1"));
        Assert.True(GameHost.Tap("PlayLevelButton"));
        Host.Run(1f);

        // The flying icon, as the boost dialog of issue 6 will hold it.
        BoostDialogUI.Instance.imgPrefab = Make.Add<Image>("BoostIcon").gameObject;
        // Using the bomb advances only the bomb task, to 1 of 2; the magic task stays at 0.
        BoostDialogUI.Instance.BoostButtonPressed(BoostType.Bomb);
        Host.Run(1f);

        Assert.Equal(new[] { 1, 0 }, Quest.tasks.Select(task => task.counter));
    }

    [Fact]
    public void ClaimGivesTheGiftOnceAndOnlyWhenEveryTaskIsDone()
    {
        StartGame();
        // The bubble task stands at 1 of 2 and the stars task is done, so the claim button must
        // not be tappable yet.
        Store(Task(WelrinorQuestType.BUBBLE, 1, 2, 1), Task(WelrinorQuestType.STARS, WelrinorQuestType.STARS, 3, 3));
        OpenQuests();
        Assert.False(GameHost.Tap("ClaimButton"));
        Assert.Equal("Collect", Text("CollectedText"));

        // One burst completes the bubble task; the popup is closed and reopened so it shows the
        // claimable state.
        WelrinorQuestManager.Instance.BallBursed(1);
        Assert.True(GameHost.Tap("QuestCloseButton"));
        Assert.True(GameHost.Tap("QuestButton"));
        Assert.Equal("Collect", Text("CollectText"));
        Assert.True(GameHost.Tap("ClaimButton"));
        // The gift is paid once; a second tap fails and the footer turns to the next quest's
        // countdown.
        Assert.Equal(ItemManager.START_GEMS + 10, ItemManager.Gems);
        Assert.False(GameHost.Tap("ClaimButton"));
        Assert.Equal("Awarded", Text("CollectedText"));
        Assert.Equal("Next in ", Text("Footer"));

        // After a restart the claimed state is kept, so the gift cannot be taken twice.
        Host.Quit();
        StartGame();
        OpenQuests();
        Assert.False(GameHost.Tap("ClaimButton"));
        Assert.Equal(ItemManager.START_GEMS + 10, ItemManager.Gems);
    }
}
