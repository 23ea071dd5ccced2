/*
 * Base for buttons that subscribe their own OnClick to the Button while enabled. Each click plays
 * the UI tap sound and then runs the callbacks registered through AddOnClick. Subclasses override
 * OnClick and call the base to keep the sound and the callbacks.
 */
namespace Welrinor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class WelrinorButtonBase : MonoBehaviour
    {
        private List<Action> dynamicActions = new List<Action>();
        protected Button button;

        protected virtual void Awake()
        {
            button = GetComponent<Button>();
        }

        protected void OnEnable()
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }
            if (button == null)
            {
                WelrinorLog.Error(gameObject.name + " - please attach button");
            }
            // OnDisable removes this listener, so each enable adds exactly one.
            button.onClick.AddListener(OnClick);
        }

        protected void OnDisable()
        {
            if ((button != null) && (button.onClick != null))
            {
                button.onClick.RemoveListener(OnClick);
            }
        }

        protected virtual void OnClick()
        {
            WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(WelrinorSingletonSafe<BaseManager>.Instance.sfxUI.button, BaseManager.TAP_VOL);
            // Callbacks run in the order they were added, and one added twice runs twice.
            foreach (Action action in this.dynamicActions)
            {
                if (action != null)
                {
                    action();
                }
            }
        }

        public void AddOnClick(Action toAct)
        {
            if (toAct != null)
            {
                this.dynamicActions.Add(toAct);
            }
        }

        public void RemoveOnClick(Action toAct)
        {
            if (toAct != null)
            {
                // List.Remove drops only the first matching entry.
                this.dynamicActions.Remove(toAct);
            }
        }
    }
}
