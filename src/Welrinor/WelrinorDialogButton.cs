/*
 * Dialog button that reports its own label to a callback set through Set, so a handler learns
 * which button was pressed from its text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace Welrinor
{
    public class WelrinorDialogButton : WelrinorButtonInteractable
    {
        public TextMeshProUGUI myText;

        private Action<string> onClick;

        public void Set(string text, Action<string> onClick)
        {
            myText.text = text;
            this.onClick = onClick;
        }

        public void SetBg(Sprite bg)
        {
            if (bg != null)
            {
                // Overrides the first Image found on this object or its children. A null sprite
                // keeps the current look.
                GetComponentInChildren<Image>().overrideSprite = bg;
            }
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (onClick != null)
            {
                onClick(myText.text);
            }
        }
    }
}
