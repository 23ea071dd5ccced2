/*
 * Holds a daily quest: a one-day window running from 04:00 to 04:00 by UnbiasedTime, a list of
 * counted tasks, and a gift reward with an awarded flag. Game progress reaches the tasks through
 * UpdateTask. The quest counts as completed once every task's counter has reached its target.
 */
using System;
using System.Collections.Generic;
using Welrinor;

public class WelrinorQuest
{
  /*--------------------------------------------- 
   *  Properties
   ---------------------------------------------*/
  public List<WelrinorQuestTask> tasks { get; set; }

  public GiftManager.GiftReward reward { set; get; }

  // is already awarded
  public bool IsAwarded { get; set; }

  /*--------------------------------------------- 
   *  Member initialization
   ---------------------------------------------*/
  public System.DateTime start;
  public System.DateTime end;

  public WelrinorQuest()
  {
    // Example: at 02:30 the 04:00 start is still ahead, so the window becomes yesterday 04:00 to
    // today 04:00; at 10:00 it runs from today 04:00 to tomorrow 04:00.
    start = UnbiasedTime.Instance.Now().Date.AddHours(4);
    if (UnbiasedTime.Instance.Now() < start)
    {
      end = start;
      start = end.AddHours(-24);
    }
    else
    {
      end = start.AddHours(24);
    }
    this.tasks = new List<WelrinorQuestTask>();
  }

  /*--------------------------------------------- 
   *  Code
   ---------------------------------------------*/
  public bool IsActive()
  {
    // Both bounds are exclusive, so the exact start and end instants count as inactive.
    return start < UnbiasedTime.Instance.Now() && UnbiasedTime.Instance.Now() < end;
  }

  public TimeSpan GetTimeRemaining()
  {
    // Goes negative once the window has ended.
    return end - UnbiasedTime.Instance.Now();
  }

  public bool IsCompleted()
  {
    foreach (var task in tasks)
    {
      if (task.IsCompleted() == false)
      {
        return false;
      }
    }
    // A quest with no tasks counts as completed.
    return true;
  }

  public void UpdateTask(WelrinorQuestType type, string identifier, int count = 1)
  {
    foreach (var task in tasks)
    {
      if (task.type == type && task.identifier == identifier)
      {
        // Every task with the same type and identifier gets the count, and the counter is not
        // capped at endCounter.
        task.counter += count;
      }
    }
  }

  /*--------------------------------------------- 
   *  Base class overrides
   ---------------------------------------------*/
  public override string ToString()
  {
    return WelrinorJsonConvert.Serialize(this);
  }
}

public class WelrinorQuestTask
{
  /*--------------------------------------------- 
   *  Properties
   ---------------------------------------------*/
  public WelrinorQuestType type { get; set; }

  public string identifier { get; set; }

  public int counter { get; set; }

  public int endCounter { get; set; }

  /*--------------------------------------------- 
   *  Member initialization
   ---------------------------------------------*/
  public WelrinorQuestTask()
  {
    this.counter = 0;
  }

  /*--------------------------------------------- 
   *  Code
   ---------------------------------------------*/
  public bool IsCompleted()
  {
    // A task whose endCounter is left at 0 is completed from the start.
    return counter >= endCounter;
  }

  /*--------------------------------------------- 
   *  Base class overrides
   ---------------------------------------------*/
  public override string ToString()
  {
    return $"[WelrinorQuestTask: type={type}, identifier={identifier}, counter={counter}, endCounter={endCounter}]";
  }
}
