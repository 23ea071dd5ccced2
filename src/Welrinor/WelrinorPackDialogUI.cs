using System;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The offer popup of a seasonal pack: icon, title, text and a buy button; a tap reports the
    /// button's text through Closed and closes the popup.
    /// </summary>
    public class WelrinorPackDialogUI : MonoBehaviour, IWelrinorDialog
    {
        public WelrinorText titleText;
        public WelrinorText descriptionText;
        public UnityEngine.UI.Image icon;
        public WelrinorDialogButton buyButton;

        public Action<string> Closed = (string a) => { };

        /// <summary>The pack offered and what buying it gives.</summary>
        public SeasonalPackManager.PackType Pack { get; private set; }
        public BillingManager.Currency Reward { get; private set; }

        public void SubscribeClosed(Action<string> subscriber)
        {
            Closed += subscriber;
        }

        public void InitializeBoost(SeasonalPackManager.PackType pack, Sprite icon, string title, string text,
            BillingManager.Currency reward, string buttonText, WelrinorPivot pivot)
        {
            Pack = pack;
            Reward = reward;
            if (icon != null)
            {
                this.icon.sprite = icon;
            }
            titleText.Set(title);
            descriptionText.Set(text);
            buyButton.Set(buttonText, ButtonClicked);
            if (!pivot.IsNone())
            {
                GetComponent<RectTransform>().pivot = pivot.ToVector2();
            }
            GetComponent<PlaneTweener>().Show();
        }

        public void ButtonClicked(string text)
        {
            Closed(text);
            GetComponent<PlaneTweener>().Close(() => Destroy(gameObject));
        }
    }
}
