/*
 * Shows the active quest panel, reading the quest through the manager on each access so the first
 * read loads or creates it. Enabling the panel hides every task row, fills one row per task in
 * order up to the number of rows, then lets CheckQuest set the reward button, labels, popup
 * position and reward icon. ClaimReward marks the quest awarded and grants the gift. Each update
 * tick writes the footer prefix chosen by CheckQuest and the time left.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using static Google2u.Localization;
using Welrinor;

public class WelrinorQuestUI : WelrinorUpdater
{
  /*--------------------------------------------- 
   *  Component properties
   ---------------------------------------------*/
  public WelrinorQuestTaskUI[] taskList;
  public Image rewardIcon;
  public WelrinorText collectWinText;
  public WelrinorText rewardQuantity;
  public Button rewardButton;

  public GameObject disabledButton;
  public WelrinorText footerText;
  public WelrinorText TimeText;
  public Transform rewardSpawnPoint;

  /*--------------------------------------------- 
   *  Member initialization
   ---------------------------------------------*/
  string preFixFooter = string.Empty;

  /*--------------------------------------------- 
   *  Properties
   ---------------------------------------------*/
  WelrinorQuest quest { get { return WelrinorSingleton<WelrinorQuestManager>.Instance.ActiveQuest; } }

  /*--------------------------------------------- 
   *  Code
   ---------------------------------------------*/
  void EnsureTaskItems(int size)
  {
    // Only logs; the loop in OnEnable shows as many tasks as there are rows.
    if (taskList.Length < size)
    {
      WelrinorLog.Error("Quest have more than planned [" + taskList.Length + "] items :" + size);
    }
  }

  void DeActiveAll()
  {
    foreach (var item in taskList)
    {
      item.gameObject.SetActive(false);
    }
  }

  void OnEnable()
  {
    base.OnEnable();
    // Hiding all rows first keeps rows beyond the task count hidden, for example the third row
    // when there are two tasks.
    DeActiveAll();
    if (quest != null)
    {
      var index = 0;
      EnsureTaskItems(quest.tasks.Count);
      foreach (var task in quest.tasks)
      {
        if (index >= taskList.Length)
          break;
        taskList[index++].Initialize(task);
      }
      CheckQuest();
    }
  }

  [SerializeField] private RectTransform popupPosition;
  [SerializeField] private WelrinorText collectedWinText;
  private void CheckQuest()
  {
    var sayText = rowIds.ID_WIN;
    preFixFooter = TextStrings.Get(rowIds.ID_NEXT_IN);
    // Three states: an awarded quest shows the disabled button with ID_AWARDED and a next-in
    // footer; a completed quest shows the active button with ID_COLLECT; a quest in progress shows
    // the disabled button with ID_COLLECT and an ending-in footer.
    if (quest.IsAwarded)
    {
      rewardButton.interactable = false;
      rewardButton.gameObject.SetActive(false);
      disabledButton.gameObject.SetActive(true);
      sayText = rowIds.ID_AWARDED;
    }
    else if (quest.IsCompleted())
    {
      rewardButton.gameObject.SetActive(true);
      rewardButton.interactable = true;
      disabledButton.gameObject.SetActive(false);
      sayText = rowIds.ID_COLLECT;
    }
    else
    {
      rewardButton.interactable = false;
      rewardButton.gameObject.SetActive(false);
      disabledButton.gameObject.SetActive(true);
      sayText = rowIds.ID_COLLECT;
      preFixFooter = TextStrings.Get(rowIds.ID_ENDING_IN);
    }
    // One task puts the popup at y 430, two tasks at 530, and three or any other count at 660.
    if(quest.tasks.Count == 1)
        {
            popupPosition.anchoredPosition = new Vector2(0,430);
        }
        else if(quest.tasks.Count == 2)
        {
            popupPosition.anchoredPosition = new Vector2(0,530);
        }
        else
        {
            popupPosition.anchoredPosition = new Vector2(0,660);
        }
    preFixFooter += " ";
    collectWinText.Set(TextStrings.Get(sayText));
    collectedWinText.Set(TextStrings.Get(sayText));
    // Only a completed, unclaimed quest shows collectWinText; collectedWinText, which holds the
    // same string, shows in every other state.
    collectWinText.gameObject.SetActive(quest.IsCompleted() && !quest.IsAwarded);
    collectedWinText.gameObject.SetActive(!collectWinText.gameObject.activeSelf);
    rewardIcon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetQuestGiftIcon(quest.reward.type);
    // Quantities of 1 or less display as "1"; a life reward of 3 shows "3".
    rewardQuantity.Set((quest.reward.quantity > 1 ? quest.reward.quantity.ToString() : "1"));
  }

  public void ClaimReward()
  {
    rewardButton.interactable = false;
    rewardButton.gameObject.SetActive(false);
    disabledButton.gameObject.SetActive(true);
    // The awarded flag is set before CheckQuest runs, so the panel redraws in its awarded state.
    quest.IsAwarded = true;

    WelrinorSingleton<GiftManager>.Instance.GiveGift(WelrinorSingleton<WelrinorQuestManager>.Instance.ActiveQuest.reward);
    CheckQuest();
  }

  protected override void WelrinorUpdate()
  {
    base.WelrinorUpdate();
    // While CanRewardQuest is false, the footer shows "..." and the timer is blank; otherwise the
    // footer shows the prefix with its trailing space, and the timer shows GetTimeRemaining in its
    // ToWelrinorString form.
    if (WelrinorSingleton<ItemManager>.Instance.CanRewardQuest())
    {
      footerText.Set(preFixFooter);
      TimeText.Set(quest.GetTimeRemaining().ToWelrinorString());
    }
    else
    {
      footerText.Set("...");
      TimeText.Set(string.Empty);
    }
  }
}
