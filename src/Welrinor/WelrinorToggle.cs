using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// A settings toggle: taps on the Toggle go through SetToggle, which subclasses extend to store
    /// the value.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class WelrinorToggle : MonoBehaviour
    {
        private Toggle toggle;

        private Toggle MyToggle
        {
            get
            {
                if (toggle == null)
                {
                    toggle = GetComponent<Toggle>();
                }
                return toggle;
            }
        }

        protected void OnEnable()
        {
            MyToggle.onValueChanged.AddListener(SetToggle);
        }

        protected void OnDisable()
        {
            MyToggle.onValueChanged.RemoveListener(SetToggle);
        }

        public virtual void SetToggle(bool value)
        {
            MyToggle.isOn = value;
        }
    }
}
