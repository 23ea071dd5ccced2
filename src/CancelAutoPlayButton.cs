/*
 * Button whose click runs the base handling, then sets LevelSelectController.NeedShowPlayDialog to
 * false.
 */
using Welrinor;

public class CancelAutoPlayButton : WelrinorButtonInteractable {
    protected override void OnClick() {
        base.OnClick();
        LevelSelectController.NeedShowPlayDialog = false;
    }
}
