/*
 * On the first Spawn, loads the enemy prefab for its theme from Resources, parents it under this
 * transform and caches it; Free destroys it.
 */
using UnityEngine;

public class DragonItemSpawner : MonoBehaviour
{
    public EnemyTheme me;
    public DragonItem item;
    public Transform[] dragonPath;

    public DragonItem Spawn()
    {
        if (item == null)
        {
            // The path is "Enemies/" plus the theme's enum name, and passing false to SetParent
            // keeps the prefab's local layout.
            var clone = Instantiate(Resources.Load(GetPath())) as GameObject;
            clone.transform.SetParent(transform, false);
            item = clone.GetComponent<DragonItem>();
        }
        return item;
    }

    public void Free()
    {
        if (item != null)
        {
            // Destroy takes effect at the end of the frame; after that the cached reference
            // compares equal to null, so a later Spawn loads a fresh copy.
            Destroy(item.gameObject);
        }
    }

    private string GetPath()
    {
        return "Enemies/" + me.ToString();
    }
}
