using UnityEngine;

/// <summary>
/// One world of the map: a stretch of UnlockManager.WORLD_SIZE (20) consecutive levels, whose
/// buttons BranchPairSetup hands out and the world places in its slots, in level order.
/// </summary>
public class MapWorld : MonoBehaviour
{
    public Transform[] slots = new Transform[0];

    private SelectLevel[] levels = new SelectLevel[0];

    public int WorldId { get; private set; }

    public int FirstLevel
    {
        get { return (WorldId - 1) * UnlockManager.WORLD_SIZE + 1; }
    }

    /// <summary>
    /// Makes this world number worldId (1-based; the object is named "World" + id) and puts a
    /// numbered button in each slot.
    /// </summary>
    public void Setup(int worldId)
    {
        WorldId = worldId;
        name = "World" + worldId;
        levels = new SelectLevel[slots.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = BranchPairSetup.Instance.GetLevelButton(FirstLevel + i);
            levels[i].transform.SetParent(slots[i], false);
            levels[i].Setup(FirstLevel + i);
        }
    }

    public bool Contains(int level)
    {
        return level >= FirstLevel && level < FirstLevel + levels.Length;
    }

    public SelectLevel GetLevel(int level)
    {
        return Contains(level) ? levels[level - FirstLevel] : null;
    }

    /// <summary>
    /// Worlds far from the camera are hidden; their buttons keep their places.
    /// </summary>
    public void SetVisibility(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
