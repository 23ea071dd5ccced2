using UnityEngine;
using UnityEngine.UI;
using Welrinor;

namespace AppConfig_
{
    /// <summary>
    /// The popup before a level: the queued level's number, best score and stars, and Play. The
    /// map does not scroll while it is open.
    /// </summary>
    public class PreLevelPopUp : MonoBehaviour
    {
        public Text levelText;
        public Text scoreText;
        public GameObject[] stars = new GameObject[0];
        /// <summary>
        /// Scales the time the level marker takes to walk to a newly unlocked level.
        /// </summary>
        public float delayMultiplier = 1f;

        public int Level { get; private set; }

        /// <summary>
        /// Opens for the level queued by LevelSelectController.ShowPlayDialog.
        /// </summary>
        public void Show()
        {
            Level = LevelSelectController.QueuedLevel;
            GlobalData.SetCurrentLevel(Level);
            levelText.text = Level.ToString();
            scoreText.text = LevelSelectController.QueuedHighScore.ToString();
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < LevelSelectController.QueuedStar);
            }
            gameObject.SetActive(true);
            TouchScroller.Enabled = false;
        }

        /// <summary>
        /// Closes the popup at once.
        /// </summary>
        public void Clean()
        {
            gameObject.SetActive(false);
            TouchScroller.Enabled = true;
        }

        public float DelayMulti()
        {
            return delayMultiplier;
        }

        /// <summary>
        /// Play: loads the game scene for the level, or opens the life shop when no life is left.
        /// </summary>
        public void Play()
        {
            if (ItemManager.Lifes <= 0 && !WelrinorSingleton<ItemManager>.Instance.HasInfiniteLife)
            {
                WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP);
                return;
            }
            Clean();
            GlobalData.SetCurrentLevel(Level);
            WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(4);
        }
    }
}
