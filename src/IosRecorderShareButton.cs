/*
 * Extends the screenshot share button so it can offer a recording instead. On enable, and one
 * second after a recording is shared, Check picks either the video sprite with the gift icon or
 * the normal screenshot image. On click it shares the recording if one exists and otherwise falls
 * back to the base screenshot share.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// Every WelrinorIosRecorder property returns false, so this button always takes the normal screenshot
/// path.
/// </summary>
[Obsolete("Not doing recording")]
public class IosRecorderShareButton : ShareScreenshotButton
{
  /*--------------------------------------------- 
   *  Component properties
   ---------------------------------------------*/
  public Sprite videoShareSprite;
  public Image giftIcon;

  /*--------------------------------------------- 
   *  Code
   ---------------------------------------------*/
  new void OnEnable()
  {
    base.OnEnable();
    Check();
  }

  void Check()
  {
    if (WelrinorSingleton<WelrinorIosRecorder>.Instance.IsRecording)
    {
      WelrinorSingleton<WelrinorIosRecorder>.Instance.StopRec();
      GetComponent<Image>().overrideSprite = videoShareSprite;
      giftIcon.gameObject.SetActive(WelrinorSingleton<GiftSharingManager>.Instance.CanAwardGift());
    }
    else
    {
      // Clearing the override lets the Image's own sprite show again, and the gift icon is hidden
      // in this path.
      GetComponent<Image>().overrideSprite = null;
      SetImage();
      giftIcon.gameObject.SetActive(false);
    }
  }

  protected override void OnClick()
  {
    if (WelrinorSingleton<WelrinorIosRecorder>.Instance.HasRecording)
    {
      WelrinorSingleton<WelrinorIosRecorder>.Instance.ShareRec();
      // The delayed re-check is bound to this gameObject, so the LeanTween.cancel in OnDestroy
      // drops it if the button goes away first.
      LeanTween.delayedCall(gameObject, 1, () => { Check(); });
    }
    else
    {
      base.OnClick();
    }
  }

  void OnDestroy()
  {
    LeanTween.cancel(gameObject);
  }
}
