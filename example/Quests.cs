using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 9's part of the game: the daily quest popup of the map.</summary>
public static class Quests
{
    /// <summary>Scene 0: the bubble sprites (yellow, pink, green) and the quest icons of the sprite loader.</summary>
    public static void AddManagers()
    {
        BubbleHolder holder = Make.Add<BubbleHolder>("BubbleHolder");
        Dialogs.Set(holder, "normalBubbleSprites", new[] { "Yellow", "Pink", "Green" }.Select(c => Resources.Load<Sprite>("Bubbles/" + c)).ToArray());
        SpriteLoader sprites = Object.FindObjectOfType<SpriteLoader>();
        sprites.others.questStar = Resources.Load<Sprite>("Icons/QuestStar");
        sprites.questBoostIcon.gems = Resources.Load<Sprite>("Icons/Gem");
        sprites.questBoostIcon.life = Resources.Load<Sprite>("Icons/Life");
        sprites.questBoostIcon.jackpot = Resources.Load<Sprite>("Icons/Jackpot");
    }

    /// <summary>The map's quest button and the quest popup it opens: three task rows, the reward, Claim and the countdown.</summary>
    public static void AddToMap(Transform canvas)
    {
        GameObject popup = Make.Object("QuestPopup", canvas, false);
        WelrinorQuestUI ui = popup.AddComponent<WelrinorQuestUI>();
        ui.taskList = Enumerable.Range(1, 3).Select(i => Task(i, popup.transform)).ToArray();
        ui.rewardIcon = Make.Add<Image>("RewardIcon", popup.transform);
        ui.rewardQuantity = Label("RewardQuantity", popup.transform);
        ui.collectWinText = Label("CollectText", popup.transform);
        Dialogs.Set(ui, "collectedWinText", Label("CollectedText", popup.transform));
        ui.rewardButton = Make.Button("ClaimButton", popup.transform, "Claim", ui.ClaimReward);
        ui.disabledButton = Make.Text("ClaimDisabled", popup.transform, "Claim").gameObject;
        ui.footerText = Label("Footer", popup.transform);
        ui.TimeText = Label("QuestTime", popup.transform);
        Dialogs.CloseButton(popup.transform, text => popup.SetActive(false)).name = "QuestCloseButton";
        Make.Button("QuestButton", canvas, "Quests", () => popup.SetActive(true));
    }

    /// <summary>A task row: a tap on it or on its info button explains the task.</summary>
    private static WelrinorQuestTaskUI Task(int index, Transform parent)
    {
        Button row = Make.Button("QuestTask" + index, parent);
        row.gameObject.AddComponent<WelrinorButtonInteractable>();
        WelrinorQuestTaskUI task = row.gameObject.AddComponent<WelrinorQuestTaskUI>();
        task.icon = Make.Add<Image>("Icon", row.transform);
        task.mission = Label("Mission", row.transform);
        task.progress = Label("Progress", row.transform);
        ProgressBar_Controller bar = Make.Add<ProgressBar_Controller>("ProgressBar", row.transform);
        bar.fill = Make.Add<Image>("Fill", bar.transform);
        Dialogs.Set(task, "fill", bar);
        Dialogs.Set(task, "mButton", row.GetComponent<WelrinorButtonInteractable>());
        Button info = Make.Button("QuestInfo" + index, row.transform, "i");
        Dialogs.Set(task, "InfoButton", info.gameObject.AddComponent<WelrinorButtonInteractable>());
        return task;
    }

    private static WelrinorText Label(string name, Transform parent)
    {
        return Make.Text(name, parent).gameObject.AddComponent<WelrinorText>();
    }
}
