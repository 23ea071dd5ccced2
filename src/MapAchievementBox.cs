using UnityEngine;

namespace Welrinor.PickArrow
{
    /// <summary>
    /// An achievement box placed on the map at a level.
    /// </summary>
    public class MapAchievementBox : MonoBehaviour
    {
        public int Level { get; private set; }

        public void Initialize(int level)
        {
            Level = level;
        }
    }
}
