using System;
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

namespace AppConfig_
{
    /// <summary>
    /// The map's worlds, each loaded the first time one of its levels is asked for. World n is
    /// built from the prefab Resources "MapWorlds/World1".."World10" (the UNIQUE_WORLDS designs
    /// repeat) and placed WORLD_HEIGHT above world n-1 under this object, which sits in the map
    /// canvas; world 1 is at this object's origin.
    /// </summary>
    public class MapWorldManager : WelrinorSingletonScene<MapWorldManager>
    {
        public const float WORLD_HEIGHT = 22.2f;

        /// <summary>
        /// Loaded worlds by world number (1-based).
        /// </summary>
        public readonly Dictionary<int, MapWorld> worlds = new Dictionary<int, MapWorld>();

        public static int WorldOf(int level)
        {
            return (level - 1) / UnlockManager.WORLD_SIZE + 1;
        }

        /// <summary>
        /// Loads the level's world if needed and hands the level's button to onLoaded. The load
        /// happens at once, so onLoaded runs before this returns.
        /// </summary>
        public void GetLevelAsync(int level, Action<SelectLevel> onLoaded = null)
        {
            SelectLevel button = GetLevelButton(level);
            if (onLoaded != null)
            {
                onLoaded(button);
            }
        }

        /// <summary>
        /// The level's button, loading its world first if needed.
        /// </summary>
        public SelectLevel GetLevelButton(int level)
        {
            MapWorld world;
            if (!worlds.TryGetValue(WorldOf(level), out world))
            {
                world = LoadWorld(WorldOf(level));
            }
            return world.GetLevel(level);
        }

        public bool IsLevelLoaded(int level)
        {
            return worlds.ContainsKey(WorldOf(level));
        }

        private MapWorld LoadWorld(int id)
        {
            GameObject prefab = Resources.Load<GameObject>("MapWorlds/World" + ((id - 1) % UnlockManager.UNIQUE_WORLDS + 1));
            MapWorld world = Instantiate(prefab).GetComponent<MapWorld>();
            world.transform.SetParent(transform, false);
            world.transform.localPosition = new Vector3(0f, (id - 1) * WORLD_HEIGHT, 0f);
            world.Setup(id);
            world.gameObject.SetActive(true);
            worlds.Add(id, world);
            return world;
        }
    }
}
