/*
 * Tracks whether the screen is wider than it is tall and raises OrientationChanged when that
 * changes. Awake resets the state to NONE and fires the event once; each Update compares
 * Screen.width with Screen.height, so the first frame moves NONE to a real value and fires again.
 * Square screens count as portrait.
 */
using UnityEngine;


namespace Welrinor
{
    public class DeviceOrientationMonitor : WelrinorSingleton<DeviceOrientationMonitor>
    {
        public enum Orientation
        {
            NONE,LANDSCAPE,PORTRAIT
        }

        public Orientation orientation;
        /// <summary>
        /// Starts as an empty delegate, so it can be invoked without a null check.
        /// </summary>
        public System.Action OrientationChanged = () => { };

        // Use this for initialization
        void Awake()
        {
            base.Awake();
            orientation = Orientation.NONE;
            OrientationChanged();
        }

        void SetOrientation(Orientation currentOrientation)
        {
            if(orientation != currentOrientation)
            {
                orientation = currentOrientation;
                OrientationChanged();
            }
        }

        // Update is called once per frame
        void Update()
        {
            if(Screen.width > Screen.height)
            {
                SetOrientation(Orientation.LANDSCAPE);
            }
            else
            {
                SetOrientation(Orientation.PORTRAIT);
            }
        }
    }
}
