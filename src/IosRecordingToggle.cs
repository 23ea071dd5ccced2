/*
 * Hides the toggle when the recorder cannot record and keeps the stored recording setting in step
 * with the toggle; every SetToggle call, including the one on enable, writes the value back to the
 * user setting.
 */
using Welrinor;

public class IosRecordingToggle : WelrinorToggle
{  
  private void OnEnable()
  {
    base.OnEnable();
    gameObject.SetActive(WelrinorSingleton<WelrinorIosRecorder>.Instance.CanRecord);
    SetToggle(WelrinorSingleton<WelrinorSetting>.Instance.userSetting.recordingOn);
  }

  public override void SetToggle(bool value)
  {
    base.SetToggle(value);
    WelrinorSingleton<WelrinorSetting>.Instance.userSetting.recordingOn = value;
  }
}
