using Welrinor;

namespace AppConfig_
{
    /// <summary>
    /// The map's ad offer. The level marker waits while it is showing.
    /// </summary>
    public class ShowAdPopup : WelrinorSingletonScene<ShowAdPopup>
    {
        public bool isShowing;

        public bool CanMoveLevelIndicator()
        {
            return !isShowing;
        }
    }
}
