/*
 * Fills one quest row: the icon, mission text and progress for a task, plus an info message shown
 * in a dialog when either row button is pressed on the map. Initialize wires the buttons and lets
 * SetTaskData set the icon, mission and info text by task type. It then sets the progress bar and
 * counter text and shows the row.
 */
using Welrinor;
using Google2u;
using static Google2u.Localization;
using UnityEngine;
using UnityEngine.UI;

public class WelrinorQuestTaskUI : MonoBehaviour
{
    public Image icon;
    public WelrinorText mission;
    public WelrinorText progress;
    [SerializeField] ProgressBar_Controller fill;
    [SerializeField] WelrinorButtonInteractable mButton;
    [SerializeField] WelrinorButtonInteractable InfoButton;
    /// <summary>
    /// The level shown in dragon missions; it is reset to null for every task.
    /// </summary>
    int? targetDragonLevel = null;
    /// <summary>
    /// Kept between Initialize calls, so a task type that does not set it shows the previous task's
    /// message.
    /// </summary>
    string infoMessage;

    public void Initialize(WelrinorQuestTask task)
    {
        // Removing before adding keeps a single handler per button when the same row is
        // initialized again.
        mButton.RemoveOnClick(OnClick);
        mButton.AddOnClick(OnClick);
        InfoButton.RemoveOnClick(OnClick);
        InfoButton.AddOnClick(OnClick);
        SetTaskData(task);

        // Slider
        fill.MaxRange = task.endCounter;
        fill.CurValue = task.counter;

        // Progress
        if (task.IsCompleted())
        {
            progress.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_COMPLETED));
            // A completed task shows the bar full.
            fill.CurValue = task.endCounter;
        }
        else
        {
            // Example: a counter of 120 with an endCounter of 300 shows "120/300".
            progress.Set(task.counter + "/" + task.endCounter);
        }

        gameObject.SetActive(true);
    }

    void SetTaskData(WelrinorQuestTask task)
    {
        targetDragonLevel = null;
        if (task.type == WelrinorQuestType.BUBBLE)
        {
            // Bubble identifiers "1", "2" and "3" select sprites 0, 1 and 2 and the yellow, pink
            // and green strings; any other identifier leaves the icon, mission and info text from
            // before.
            switch (task.identifier)
            {
                case "1":
                    icon.sprite = WelrinorSingletonSafe<BubbleHolder>.Instance.BubbleSprites[0];
                    // The int overload formats endCounter into the string's single placeholder.
                    mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_YELLOW_BUBBLE, task.endCounter));
                    infoMessage = TextStrings.GetFmt(rowIds.ID_QUEST_HELP_BUBBLE_DESCRIPTION, task.endCounter.ToString(), TextStrings.Get(rowIds.ID_YELLOW));
                    break;
                case "2":
                    icon.sprite = WelrinorSingletonSafe<BubbleHolder>.Instance.BubbleSprites[1];
                    mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_PINK_BUBBLE, task.endCounter));
                    infoMessage = TextStrings.GetFmt(rowIds.ID_QUEST_HELP_BUBBLE_DESCRIPTION, task.endCounter.ToString(), TextStrings.Get(rowIds.ID_PINK));
                    break;
                case "3":
                    icon.sprite = WelrinorSingletonSafe<BubbleHolder>.Instance.BubbleSprites[2];
                    mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_GREEN_BUBBLE, task.endCounter));
                    infoMessage = TextStrings.GetFmt(rowIds.ID_QUEST_HELP_BUBBLE_DESCRIPTION, task.endCounter.ToString(), TextStrings.Get(rowIds.ID_GREEN));
                    break;
            }
        }
        else if (task.type == WelrinorQuestType.BABY_BIRD)
        {
            // The identifier is parsed as a RescueBirdTheme; this branch sets no info message.
            var targetBird = task.identifier.ToEnum<RescueBirdTheme>();
            icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBabyBirdIcon(targetBird);
            mission.Set(string.Format("{0} {1} {2}", TextStrings.Get(rowIds.ID_RESCUE), task.endCounter, targetBird.GetName()));
        }
        else if (task.type == WelrinorQuestType.BOOST)
        {
            var targetBoost = task.identifier.ToEnum<BoostType>();
            icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(targetBoost);
            mission.Set(string.Format("{0} {1} {2} {3}", TextStrings.Get(rowIds.ID_USE), task.endCounter, targetBoost.GetName(), TextStrings.Get(rowIds.ID_BOOST)));
            infoMessage = TextStrings.GetFmt(rowIds.ID_QUEST_HELP_BOOSTER_DESCRIPTION, task.endCounter.ToString(), targetBoost.GetName());
        }
        else if (task.type == WelrinorQuestType.DRAGON)
        {
            var targetDragon = task.identifier.ToEnum<EnemyTheme>();
            icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetDragonIcon(targetDragon);
            var maxLevelUnlocked = WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked;
            // Both branches look up the previous level for EnemyTheme.Boss at the highest unlocked
            // level; the Boss branch takes the larger of that value and prevTrollLevel, which
            // stays 0 while Boss is locked.
            if (targetDragon == EnemyTheme.Boss)
            {
                int prevTrollLevel = 0;

                if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(EnemyTheme.Boss))
                {
                    prevTrollLevel = GlobalData.GetPrevDragonLevel(maxLevelUnlocked, EnemyTheme.Boss);
                }

                int prevOgreLevel = GlobalData.GetPrevDragonLevel(maxLevelUnlocked, EnemyTheme.Boss);
                targetDragonLevel = Mathf.Max(prevTrollLevel, prevOgreLevel);
            }
            else
            {
                targetDragonLevel = GlobalData.GetPrevDragonLevel(maxLevelUnlocked, EnemyTheme.Boss);
            }
            // Example: an endCounter of 2 and a level of 15 give the ID_KILL text, then "2", the
            // dragon name, and the ID_AT_LEVEL text followed by " 15", all joined by spaces.
            mission.Set(string.Format("{0} {1} {2} {3}", TextStrings.Get(rowIds.ID_KILL), task.endCounter, targetDragon.GetName(), TextStrings.Get(rowIds.ID_AT_LEVEL) + " " + targetDragonLevel.Value));
            infoMessage = TextStrings.GetFmt(rowIds.ID_QUEST_HELP_DRAGON_DESCRIPTION, targetDragon.GetName(), targetDragonLevel.Value.ToString());
        }
        else if (task.type == WelrinorQuestType.STARS)
        {
            // Stars tasks, which are built with the identifier STARS, ignore the identifier here.
            icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.others.questStar;
            mission.Set(string.Format("{0} {1} {2}", TextStrings.Get(rowIds.ID_COLLECT), task.endCounter, TextStrings.Get(rowIds.ID_STARS)));
            infoMessage = TextStrings.GetFmt(rowIds.ID_QUEST_HELP_STAR_DESCRIPTION, task.endCounter.ToString(), TextStrings.Get(rowIds.ID_STARS));
        }
    }

    public void OnClick()
    {
        // The info dialog opens only on the map scene; elsewhere, clicks do nothing.
        if (Constants.Levels.IsMap())
        {
            WelrinorSingletonSafe<WelrinorDialog>.Instance.Show(infoMessage, TextStrings.Get(rowIds.ID_QUEST_INFO), null, true, icon.sprite, TweenMe.ShowEffect.Scale0to1);
        }
    }
}
