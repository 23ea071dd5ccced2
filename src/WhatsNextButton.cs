using UnityEngine;
using Welrinor;

namespace AppConfig_
{
    /// <summary>
    /// The map's "what's next" button, kept by the next level to unlock.
    /// </summary>
    public class WhatsNextButton : MonoBehaviour
    {
        public Vector3 offset;

        public void SetWhatsNextPosition()
        {
            int next = Mathf.Min(WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked + 1, LevelSelectController.MAXLEVEL);
            MapWorldManager.Instance.GetLevelAsync(next, level => transform.position = level.transform.position + offset);
        }
    }
}
