/*
 * Owns the current daily quest and stores it as JSON in ObscuredPrefs. ActiveQuest loads it on
 * first access. Initialize keeps the saved quest while its window is active; otherwise it builds a
 * new one from randomly drawn tasks and a random gift. Validate then keeps one to three tasks and
 * saves. Game events reach the quest through BallBursed, KilledDragon, LevelWon and BoostUsed,
 * which add to the counters of matching tasks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;
using Google2u;

public class WelrinorQuestManager : WelrinorSingleton<WelrinorQuestManager>
{
  /// <summary>
  /// When true, new quests contain only a single bubble task with a target of 25.
  /// </summary>
  static bool IS_TEST = false;

  /*--------------------------------------------- 
   *  Member variables
   ---------------------------------------------*/
  const string PP_KEY_ACTIVE_QUEST = "WelrinorQuestManager.PP_KEY_ACTIVE_QUEST";
  WelrinorQuest activeQuest;

  /*--------------------------------------------- 
   *  Properties
   ---------------------------------------------*/
  public WelrinorQuest ActiveQuest { get { if (activeQuest == null) Initialize(); return activeQuest; } }

  /*--------------------------------------------- 
   *  Code
   ---------------------------------------------*/
  public void Initialize()
  {
    // Reading the stored copy replaces the in-memory quest, including any progress made since the
    // last Save; this also runs on every RefreshPause.
    activeQuest = WelrinorJsonConvert.DeserializeObscuredPrefs<WelrinorQuest>(PP_KEY_ACTIVE_QUEST);
    if (activeQuest == null || activeQuest.IsActive() == false)
    {
      IntitializeNewQuest();
    }
    Validate();
  }

  void IntitializeNewQuest()
  {
    activeQuest = new WelrinorQuest();
    if (IS_TEST == true)
    {
      CreateTestQuest();
    }
    else
    {
      var index = 0;
      // totalTasks is the target count; the loop stops once the list reaches it or after 20
      // rounds.
      var totalTasks = WelrinorRandom.pickRandom(2, 3);
      var dragonAdded = false;

      // One round can add several tasks, so the list may pass totalTasks, and Validate keeps the
      // first three. AddToQuest drops null and duplicate tasks, so some rounds add nothing.
      while (index < 20 && activeQuest.tasks.Count < totalTasks)
      {
        if (WelrinorRandom.getRandomWeightageBool(50))
        {
          AddToQuest(newBubbleTask());
        }
        if (WelrinorRandom.getRandomWeightageBool(20))
        {
          AddToQuest(newStarsTask());
        }
        if (WelrinorRandom.getRandomWeightageBool(20) && dragonAdded == false)
        {
          AddToQuest(newDragonTask());
          // This is set even when no dragon task came back, so only the first successful dragon
          // draw counts, whether or not it produced a task.
          dragonAdded = true;
        }
        if (WelrinorRandom.getRandomWeightageBool(20))
        {
          AddToQuest(newBoostTask());
        }
        index++;
      }
    }
    activeQuest.reward = WelrinorSingleton<GiftManager>.Instance.GetRandomGift(false, true, true);
    activeQuest.reward.quantity = GetMyQuantity(activeQuest.reward.type);
    activeQuest.reward.reason = ReasonLabel.QuestGift;
    Save();
  }

  int GetMyQuantity(GiftManager.GiftType myGiftType)
  {
    switch (myGiftType)
    {
      case GiftManager.GiftType.GEMS:
        // Gems draw from AppConfig.FirstGoldGift.GoldGiftQuest while GiftUI.IsFirstGift reports
        // true for QuestGift, and from AppConfig.GoldGiftQuest otherwise; lives give 3 and every
        // other type gives 1.
        return WelrinorRandom.pickRandom(GiftUI.IsFirstGift(ReasonLabel.QuestGift) ? AppConfig.FirstGoldGift.GoldGiftQuest : AppConfig.GoldGiftQuest);
      case GiftManager.GiftType.LIFE:
        return 3;
      default:
        return 1; 
    }
 }

  void Validate()
  {
    // Guarantees at least one task, for example when all 20 rounds drew nothing usable, and at
    // most three, keeping the ones added first.
    if (activeQuest.tasks.Count == 0)
    {
      AddToQuest(newBubbleTask());
    }
    if (activeQuest.tasks.Count > 3)
    {
      activeQuest.tasks = activeQuest.tasks.GetRange(0, 3);
    }
    Save();
  }

  void AddToQuest(WelrinorQuestTask task)
  {
    // Rejects null tasks, which the dragon, boost and stars builders return when nothing is
    // available, and any task that repeats an existing type and identifier.
    if (task != null && activeQuest.tasks != null && activeQuest.tasks.Any(existing => existing.type == task.type && existing.identifier == task.identifier) == false)
    {
      activeQuest.tasks.Add(task);
    }
  }

  protected override void RefreshPause()
  {
    base.RefreshPause();
    Initialize();
  }

  protected override void Save()
  {
    base.Save();
    ObscuredPrefs.SetString(PP_KEY_ACTIVE_QUEST, WelrinorJsonConvert.Serialize(activeQuest));
  }

  WelrinorQuestTask newBubbleTask()
  {
    // The identifier is the picked bubble id as text, the form BallBursed matches with
    // id.ToString() and the task UI expects as "1", "2" or "3".
    return new WelrinorQuestTask
    {
      type = WelrinorQuestType.BUBBLE,
      identifier = WelrinorRandom.pickRandom(1, 2, 3).ToString(),
      endCounter = WelrinorRandom.pickRandom(200, 300, 300, 500)
    };
  }

  WelrinorQuestTask newDragonTask()
  {
    var dragon = new WelrinorQuestTask();
    dragon.type = WelrinorQuestType.DRAGON;
    var availableTask = new List<EnemyTheme>();

    // Only the Boss theme is offered, so this returns null until Boss is unlocked.
    if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(EnemyTheme.Boss))
    {
      availableTask.Add(EnemyTheme.Boss);
    }
    if (availableTask.Count == 0) return null;
    dragon.identifier = WelrinorRandom.pickRandom(availableTask).ToString();
    dragon.endCounter = WelrinorRandom.pickRandom(1, 1, 2, 2, 3);
    return dragon;
  }

  WelrinorQuestTask newBoostTask()
  {
    var booster = new WelrinorQuestTask();
    booster.type = WelrinorQuestType.BOOST;
    var availableBoosters = new List<BoostType>();
    if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Arrow))
    {
      availableBoosters.Add(BoostType.Arrow);
    }
    if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Bomb))
    {
      availableBoosters.Add(BoostType.Bomb);
    }
    if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Magic))
    {
      availableBoosters.Add(BoostType.Magic);
    }
    if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Fireball))
    {
      availableBoosters.Add(BoostType.Fireball);
    }
    if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Snake))
    {
      availableBoosters.Add(BoostType.Snake);
    }
    if (availableBoosters.Count == 0) return null;
    booster.identifier = WelrinorRandom.pickRandom(availableBoosters).ToString();
    booster.endCounter = WelrinorRandom.pickRandom(1, 1, 2, 2, 3);
    return booster;
  }

  WelrinorQuestTask newStarsTask()
  {
    // No stars task is offered once the highest unlocked level equals MAX_LEVELS.
    if (LevelPlayerPrefs.GetMaxUnlockedLevel() == WelrinorSingleton<ScoreManager>.Instance.MAX_LEVELS)
    {
      return null;
    }

    return new WelrinorQuestTask
    {
      type = WelrinorQuestType.STARS,
      identifier = WelrinorQuestType.STARS.ToString(),
      endCounter = WelrinorRandom.pickRandom(15, 25, 40)
    };
  }

  void CreateTestQuest()
  {
    var bubbleQuest = new WelrinorQuestTask();
    bubbleQuest.type = WelrinorQuestType.BUBBLE;
    bubbleQuest.identifier = WelrinorRandom.pickRandom(1, 2, 3).ToString();
    bubbleQuest.endCounter = 25;
    AddToQuest(bubbleQuest);
  }

  /*--------------------------------------------- 
   *  Public API methods
   ---------------------------------------------*/
  public void BallBursed(int id)
  {
    // These progress methods use the field directly, so ActiveQuest or Initialize must have run
    // first, and they change only the in-memory quest.
    activeQuest.UpdateTask(WelrinorQuestType.BUBBLE, id.ToString());
  }

  public void KilledDragon(EnemyTheme dragon)
  {
    activeQuest.UpdateTask(WelrinorQuestType.DRAGON, dragon.ToString());
  }

  public void LevelWon(int stars)
  {
    // Example: a win reported with 0 stars counts as 1, and one with 5 stars counts as 3.
    stars = Mathf.Clamp(stars, 1, 3);
    activeQuest.UpdateTask(WelrinorQuestType.STARS, WelrinorQuestType.STARS.ToString(), stars);
  }

  public void BoostUsed(BoostType boost)
  {
    activeQuest.UpdateTask(WelrinorQuestType.BOOST, boost.ToString());
  }

  public void RefreshQuest()
  {
    // Replaces the quest regardless of its window, which also clears the awarded flag.
    this.IntitializeNewQuest();
    Validate();
  }
}
