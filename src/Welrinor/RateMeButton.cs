/*
 * Rate button that removes itself once no rating prompt is due and shows a backup object in its
 * place. On click it opens a rating page.
 */
namespace Welrinor
{
    using UnityEngine;

    public class RateMeButton : WelrinorButtonInteractable
    {
        public GameObject backupObjOnDestroy;
        public bool showNativePopup = false;
        public bool destroyIfRated = true;

        private void Awake()
        {
            base.Awake();
            if (backupObjOnDestroy != null)
                backupObjOnDestroy.SetActive(false);
            // With destroyIfRated off, the button stays even when no prompt is due.
            if (!UniRate.Instance.ShouldPromptForRating() && destroyIfRated)
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
                if (backupObjOnDestroy != null)
                    backupObjOnDestroy.SetActive(true);
            }

        }

        protected override void OnClick()
        {
            base.OnClick();
            // The native page is tried only when showNativePopup is set. The regular page opens
            // when it is off or when the native call returns false.
            if (!showNativePopup || !UniRate.Instance.OpenNativeRatePage())
                UniRate.Instance.OpenRatePage();
        }
    }
}
