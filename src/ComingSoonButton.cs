using Welrinor;

public class ComingSoonButton : WelrinorButtonInteractable {
    protected override void OnClick() {
        // Below the level cap the click is ignored entirely, base handling included.
        if (WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked >= GameConfig.MAX_LEVEL) {
            base.OnClick();
            ShowComingSoonDialog();
        }
    }

    public static void ShowComingSoonDialog() {
        // The leading space separates the remaining time from the completion text; with no future
        // time the text just ends in a space.
        string extra = " ";
        System.DateTime newLevelTime = WelrinorSingleton<ConfigDownloader>.Instance.config.setting.NewLevelsTime;
        if (newLevelTime > System.DateTime.UtcNow) {
            // Appends the span still left until the new-levels time, formatted by
            // ToWelrinorString.
            extra += (newLevelTime.Subtract(System.DateTime.UtcNow)).ToWelrinorString();
        }
        WelrinorSingletonSafe<WelrinorDialog>.Instance.Show(TextStrings.Get(Google2u.Localization.rowIds.ID_ALL_LEVELS_COMPLETED) + extra,
            TextStrings.Get(Google2u.Localization.rowIds.ID_THANK_YOU) + "!",
            icon: WelrinorSingletonSafe<SpriteLoader>.Instance.others.comingSoon,
            showEffect: TweenMe.ShowEffect.Scale0to1);
    }
}
